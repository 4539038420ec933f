using System;
using System.IO;
using Autodesk.Internal.InfoCenter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class InfoCenterTests
{
    // What the stand-ins print while the action runs.
    internal static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void HandlerJournalsWhatTheUserDidAndNothingForNull()
    {
        string output = Output(() => Module1.OnInfoToolbarItemClicked(null, new InfoToolbarItemClickedEventArgs { PaletteIndex = 0, QueryText = "walls" }));
        Assert.Contains("CommCtrConnector journal: Search Button Clicked | [Query String]:walls", output);
        Assert.Equal("", Output(() => Module1.OnInfoToolbarItemClicked(null, null)));
    }
}
