using Autodesk.Internal.InfoCenter;
using Xunit;

public class InfoCenterTests
{
    [Fact]
    public void HandlerJournalsWhatTheUserDidAndNothingForNull()
    {
        string output = Revit.Output(() => Module1.OnInfoToolbarItemClicked(null, new InfoToolbarItemClickedEventArgs { PaletteIndex = 0, QueryText = "walls" }));
        Assert.Contains("CommCtrConnector journal: Search Button Clicked | [Query String]:walls", output);
        Assert.Equal("", Revit.Output(() => Module1.OnInfoToolbarItemClicked(null, null)));
    }
}
