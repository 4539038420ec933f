/*
 * Tests for the application menu, quick access toolbar, journal UI automation and shortcut
 * wrappers. Each wrapper is created from one shared access object and is checked mostly through
 * the lines it writes. Lines builds the expected output with Environment.NewLine because the
 * compared text is taken as written, without stripping carriage returns.
 */
using System;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using UIFramework;
using Xunit;

public unsafe class MenuJournalShortcutTests
{
    private static readonly DLLAccess_UIFrameworkInteropImpl* access = Revit.New<DLLAccess_UIFrameworkInteropImpl>(4);

    private static string Lines(params string[] lines)
    {
        // Joins the lines and ends the result with a newline, matching one written line per call.
        return string.Join(Environment.NewLine, lines) + Environment.NewLine;
    }

    [Fact]
    public void MenuShowsAndCountsPinnedAndUnpinnedDocuments()
    {
        AppMenuWrapper* menu = (AppMenuWrapper*)Module1.CreateAppMenuWrapper(access);
        string output = Revit.Output(() =>
        {
            Module1.InitializeAppMenu(menu);
            Module1.ShowAppMenu(menu);
            Module1.HideAppMenu(menu);
        });
        Assert.Equal(Lines("ApplicationMenu initialized", "ApplicationMenu shown", "ApplicationMenu hidden"), output);
        // The recent-document list may already hold entries, so the count is taken first and the
        // test only asserts that it grows by two.
        int count = Module1.GetRecentDocCount(menu);
        RevitApplicationMenu.AddRecentDocument("C:/MenuTests/Pinned.rvt", true);
        RevitApplicationMenu.AddRecentDocument("C:/MenuTests/Unpinned.rvt", false);
        Assert.Equal(count + 2, Module1.GetRecentDocCount(menu));
        Assert.True(Module1.IsRecentDocPinned(menu, Revit.Text("C:/MenuTests/Pinned.rvt")));
        Assert.False(Module1.IsRecentDocPinned(menu, Revit.Text("C:/MenuTests/Unpinned.rvt")));
    }

    [Fact]
    public void ToolbarInitializesAndFollowsItsLocation()
    {
        QuickAccessToolbarWrapper* toolbar = (QuickAccessToolbarWrapper*)Module1.CreateQuickAccessToolbarWrapper(access);
        Assert.Equal(Lines("QuickAccessToolbar: undo/redo buttons initialized", "QuickAccessToolbar: journaling initialized"),
            Revit.Output(() => Module1.InitializeQuickAccessToolbar(toolbar)));
        QuickAccessToolBarLocation location = ComponentManager.QuickAccessToolBarLocation;
        try
        {
            // BelowRibbon is not the default location but AboveRibbon is; the original location is
            // restored in finally.
            ComponentManager.QuickAccessToolBarLocation = QuickAccessToolBarLocation.BelowRibbon;
            Assert.False(Module1.IsQuickAccessToolBarAtDefault(toolbar));
            ComponentManager.QuickAccessToolBarLocation = QuickAccessToolBarLocation.AboveRibbon;
            Assert.True(Module1.IsQuickAccessToolBarAtDefault(toolbar));
        }
        finally
        {
            ComponentManager.QuickAccessToolBarLocation = location;
        }
    }

    [Fact]
    public void JournalingPlaysBackAndDebugHandlerFollowsTheUIState()
    {
        JournalUIAutomationWrapper* journal = (JournalUIAutomationWrapper*)Module1.CreateJournalUIAutomationWrapper(access);
        string output = Revit.Output(() =>
        {
            Module1.RegisterJournalTarget(journal, Revit.Text("ProjectBrowser"));
            Module1.StartJournaling(journal);
            Module1.PlayBackJournal(journal, Revit.Text("Jrn.Command"));
            Module1.StopJournaling(journal);
            Module1.PlayBackRibbonJournal(access, Revit.Text("Jrn.Ribbon"));
        });
        Assert.Contains("JournalUIAutomation: target ProjectBrowser registered", output);
        Assert.Contains("JournalUIAutomation: journaling started", output);
        Assert.Contains("JournalUIAutomation: played back Jrn.Command while journaling", output);
        Assert.Contains("JournalUIAutomation: journaling stopped", output);
        Assert.Contains("JournalRibbonEvent: played back Jrn.Ribbon", output);
        JournalUIState* state = Revit.New<JournalUIState>(8);
        // The int at byte 4 selects the state: values 0 and 1 read as active and 2 does not.
        for (int value = 0; value < 3; value++)
        {
            *(int*)((byte*)state + 4) = value;
            Assert.Equal(value < 2, Module1.IsJournalUIStateActive(state));
        }
        DebugJournalUIState* handler = Revit.New<DebugJournalUIState>(8);
        Assert.Equal(ACommandHandler.Ws.Visible, Module1.GetDebugJournalWsFlags(handler));
        // The debug handler is visible, and its command can run even with a null argument.
        Assert.True(Module1.CanRunDebugJournalCommand(handler, null));
    }

    [Fact]
    public void ShortcutsLoadTellTheDirtyFileAndReleaseTheHelper()
    {
        Assert.Equal(Lines("ShortcutsHelper: commands loaded"), Revit.Output(() => Module1.LoadShortcutCommands(access)));
        ShortcutsFileIO* file = Revit.New<ShortcutsFileIO>(40);
        Assert.False(Module1.IsShortcutFileDirty(file));
        *((byte*)file + 0x24) = 1;
        Assert.True(Module1.IsShortcutFileDirty(file));
        ShortcutsHelperPointer* owner = Revit.New<ShortcutsHelperPointer>(4);
        int* helper = (int*)Revit.New<ShortcutsHelper>(8);
        helper[0] = 11;
        helper[1] = 12;
        *(int*)owner = (int)helper;
        Module1.ReleaseShortcutsHelper(owner);
        Assert.Equal(0, helper[0]);
        Assert.Equal(0, helper[1]);
    }
}
