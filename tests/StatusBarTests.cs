/*
 * Tests for the status bar wrapper: a progress indicator from begin to removal, status text and
 * prompt, and dialog bar controls. Each test makes its own wrapper. Dialog bar controls are kept
 * in DialogBarService, and a control's state is read into three bytes.
 */
using UIFrameworkServices;
using Xunit;

public unsafe class StatusBarTests
{
    [Fact]
    public void ProgressIndicatorRunsFromBeginToRemove()
    {
        ApplicationStatusBarWrapper* bar = Revit.New<ApplicationStatusBarWrapper>(8);
        void* scope = Revit.New<byte>(4);
        string output = Revit.Output(() =>
        {
            // The arguments give a range of 0..100, a start of 0, a step of 5 and a delay of 0.5,
            // with cancel on. Two steps make 10 and the offset adds 10, so the position reads 20.
            Module1.BeginStatusBarProgress(bar, Revit.Text("Saving"), true, 0, 100, 0, 5, 0.5, scope);
            Module1.StepStatusBar(bar);
            Module1.StepStatusBar(bar);
            Module1.OffsetStatusBarPosition(bar, 10);
            Assert.Equal(20, Module1.GetStatusBarPosition(bar));
            Assert.Equal(0.5, Module1.GetStatusBarDelay(bar));
            Assert.False(Module1.IsStatusBarCancelled(bar));
            Module1.SetStatusBarCanceled(bar, true);
            Assert.True(Module1.IsStatusBarCancelled(bar));
            Assert.True(Module1.GetStatusBarProgressScope(bar) == scope);
            Module1.RemoveStatusBarProgress(bar);
            Module1.SetStatusBarText(bar, Revit.Text("Saved"));
            Module1.SetStatusBarPrompt(bar, Revit.Text("Pick a wall"));
        });
        Assert.Contains("StatusBar: progress 'Saving' 0..100 at 0 step 5 with cancel", output);
        Assert.Contains("StatusBar: progress 'Saving' removed at 20", output);
        // Removal reports the final position and clears the progress scope.
        Assert.True(Module1.GetStatusBarProgressScope(bar) == null);
        Assert.Contains("StatusBar: text 'Saved'", output);
        Assert.Contains("StatusBar: prompt 'Pick a wall'", output);
    }

    [Fact]
    public void DialogBarControlsHideSimulateAndReadTheirState()
    {
        ApplicationStatusBarWrapper* bar = Revit.New<ApplicationStatusBarWrapper>(8);
        byte* state = Revit.New<byte>(3);
        // The two controls differ only in their last flag.
        DialogBarService.addControl("Options", "Hide", true, true, false);
        DialogBarService.addControl("Options", "Run", true, true, true);
        string output = Revit.Output(() =>
        {
            Module1.HideDialogBarControl(bar, Revit.Text("Options"), Revit.Text("Hide"));
            Assert.True(Module1.SimulateDialogBarCommand(bar, Revit.Text("Options"), Revit.Text("Run")));
        });
        Assert.Contains("DialogBarService: hid Options/Hide", output);
        Assert.Contains("DialogBarService: resized Options", output);
        Assert.Contains("DialogBarService: command on Options/Run", output);
        Module1.GetDialogBarControlState(bar, (ApplicationStatusBarWrapperBase.ControlState*)state, Revit.Text("Options"), Revit.Text("Run"));
        // A control that was never hidden reads 1, 1, 1.
        Assert.Equal(new byte[] { 1, 1, 1 }, new[] { state[0], state[1], state[2] });
        Module1.GetDialogBarControlState(bar, (ApplicationStatusBarWrapperBase.ControlState*)state, Revit.Text("Options"), Revit.Text("Hide"));
        // After hiding, the control reads 1, 0, 0.
        Assert.Equal(new byte[] { 1, 0, 0 }, new[] { state[0], state[1], state[2] });
    }

    [Fact]
    public void UnknownControlReadsDisabledAndHiddenAndFailedHideResizesNothing()
    {
        ApplicationStatusBarWrapper* bar = Revit.New<ApplicationStatusBarWrapper>(8);
        byte* state = Revit.New<byte>(3);
        // All three bytes are set to 1 first, so the zeros prove that the call wrote them.
        state[0] = state[1] = state[2] = 1;
        DialogBarService.addControl("Options", "Hide", true, false, false);
        Module1.GetDialogBarControlState(bar, (ApplicationStatusBarWrapperBase.ControlState*)state, Revit.Text("Options"), Revit.Text("Unknown"));
        Assert.Equal(new byte[] { 0, 0, 0 }, new[] { state[0], state[1], state[2] });
        // The Hide control is re-added here with its second flag false. Hiding it writes nothing,
        // so no resize line appears either.
        Assert.Equal("", Revit.Output(() => Module1.HideDialogBarControl(bar, Revit.Text("Options"), Revit.Text("Hide"))));
    }
}
