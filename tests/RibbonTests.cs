/*
 * Tests for the ribbon wrapper: document events, auto-hide, key tips, finding and running
 * commands, ribbon content services, and the contextual flag. Each test rebuilds the shared ribbon
 * control through Ribbon and then works on it through a fresh wrapper, asserting mostly on what
 * the calls write. A command is looked up by an item's Id or by the ControlId of a BarControlId
 * tag. With the contextual flag set, only contextual tabs are searched.
 */
using System;
using System.Windows.Input;
using Autodesk.Internal.Windows;
using Autodesk.Windows;
using UIFramework;
using UIFrameworkInterop;
using Xunit;

public unsafe class RibbonTests
{
    /// <summary>
    /// This command can always execute. Executing it writes the item's Id, so a test can tell that
    /// it ran instead of the global handler.
    /// </summary>
    private class TestCommand : ICommand
    {
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            Console.WriteLine("TestCommand: executed " + ((RibbonItem)parameter).Id);
        }
    }

    private static readonly DLLAccess_UIFrameworkInteropImpl* access = Revit.New<DLLAccess_UIFrameworkInteropImpl>(4);

    // Revit starts the UI framework, then loads its ribbon content: these tabs, a panel each.
    private static ARibbonControlWrapper* Ribbon(params RibbonTab[] tabs)
    {
        Revit.Output(() => Module1.InitializeUIFramework(access));
        // The ribbon control is shared, so tabs left by earlier tests are cleared before the new
        // ones are added.
        RevitRibbonControl.RibbonControl.Tabs.Clear();
        foreach (RibbonTab tab in tabs)
        {
            RevitRibbonControl.RibbonControl.Tabs.Add(tab);
        }
        return (ARibbonControlWrapper*)Module1.CreateRibbonControlWrapper(access);
    }

    private static RibbonTab Tab(bool contextual, params RibbonItem[] items)
    {
        // Contextual tabs start inactive and normal tabs start active. Each tab gets one panel
        // holding all of the items.
        RibbonTab tab = new RibbonTab { IsContextualTab = contextual, IsActive = !contextual };
        RibbonPanel panel = new RibbonPanel();
        panel.Items.AddRange(items);
        tab.Panels.Add(panel);
        return tab;
    }

    private static string Execute(ARibbonControlWrapper* ribbon, string id, bool contextual)
    {
        // Runs the command with a fresh id string and returns what it wrote.
        return Revit.Output(() => Module1.ExecuteRibbonCommand(ribbon, Revit.Text(id), contextual));
    }

    [Fact]
    public void WrapperHandsDocumentsAutoHideAndKeyTipsOn()
    {
        ARibbonControlWrapper* ribbon = Ribbon();
        string output = Revit.Output(() =>
        {
            Module1.OnDocumentActivated(ribbon, Revit.Text("A.rvt"));
            Module1.OnDocumentClosed(ribbon, Revit.Text("A.rvt"));
        });
        Assert.Contains("DocSwitchManager: A.rvt activated", output);
        Assert.Contains("DocSwitchManager: A.rvt closed", output);
        RevitRibbonControl.RibbonControl.AutoHideMode = RibbonAutoHideMode.PanelTitles;
        // Hiding turns auto-hide off, and restoring brings the earlier mode back; the mode is set
        // back to Off afterwards.
        Assert.Equal("RibbonControl: AutoHideMode=Off", Revit.Output(() => Module1.HideRibbonAutoHide(ribbon)).Trim());
        Assert.Equal("RibbonControl: AutoHideMode=PanelTitles", Revit.Output(() => Module1.RestoreRibbonAutoHide(ribbon)).Trim());
        RevitRibbonControl.RibbonControl.AutoHideMode = RibbonAutoHideMode.Off;
        bool visible = Module1.AreRibbonKeyTipsVisible(ribbon);
        // The four ints are laid over a tagMSG. The first call must report the key as handled and
        // change key-tip visibility.
        int[] alt = { 100, 0x104, 0x12, 0 };
        fixed (int* message = alt)
        {
            Assert.True(Module1.ProcessRibbonKey(ribbon, (tagMSG*)message));
            Assert.NotEqual(visible, Module1.AreRibbonKeyTipsVisible(ribbon));
            // The same message is sent once more, and its result is not asserted.
            Module1.ProcessRibbonKey(ribbon, (tagMSG*)message);
        }
    }

    [Fact]
    public void CommandsAreTestedExecutedAndFound()
    {
        ARibbonControlWrapper* ribbon = Ribbon(Tab(false, new RibbonCommandItem { Id = "ID_RT_MOVE" },
            new RibbonCommandItem { Id = "ID_RT_COPY", IsEnabled = false, CommandHandler = new TestCommand() }));
        Assert.True(Module1.IsRibbonCommandEnabled(ribbon, Revit.Text("ID_RT_MOVE"), false));
        Assert.False(Module1.IsRibbonCommandEnabled(ribbon, Revit.Text("ID_RT_COPY"), false));
        // An item without a handler runs through the global handler.
        Assert.Equal("RibbonGlobalHandler: executed ID_RT_MOVE", Execute(ribbon, "ID_RT_MOVE", false).Trim());
        // Executing ignores IsEnabled and calls the item's own handler with the item as the
        // parameter.
        Assert.Equal("TestCommand: executed ID_RT_COPY", Execute(ribbon, "ID_RT_COPY", false).Trim());
        // The disabled command still counts as available.
        Assert.True(Module1.IsCommandAvailable(access, Revit.Text("ID_RT_COPY")));
    }

    [Fact]
    public void ContentsReachTheRibbonAndItsToolTipsLoseHelp()
    {
        RibbonItem item = new RibbonCommandItem { Id = "ID_RT_HELP" };
        ARibbonControlWrapper* ribbon = Ribbon(Tab(false, new TypeSelector { Id = "TypeSelector" }, item,
            new DesignOptionCombo { Id = "DesignOptions" }, new WorkSetCombo { Id = "workset_option" }));
        Assert.Same(RevitRibbonControl.RibbonControl, Module1.GetRibbonHolderControl());
        var toolBar = ComponentManager.QuickAccessToolBar;
        // With no quick access toolbar, only the ribbon's type selector writes a line.
        ComponentManager.QuickAccessToolBar = null;
        try
        {
            Assert.Equal("RibbonItem TypeSelector: IsEnabled=False", Revit.Output(() => Module1.SetTypeSelectorEnabled(access, false)).Trim());
        }
        finally
        {
            ComponentManager.QuickAccessToolBar = toolBar;
        }
        string output = Revit.Output(() =>
        {
            Module1.UpdateTypeSelectors(access);
            Module1.ClearDesignOptionCombos(access);
            Module1.BuildDesignOptionContent(access);
        });
        Assert.Contains("RevitRibbonControl: type selectors updated", output);
        Assert.Contains("DesignOptionCombo cleared", output);
        Assert.Contains("WorkSetCombo cleared", output);
        Assert.Contains("DesignOptionCombo content built", output);
        // The control id is added as the string "7" and then looked up as the number 7 on the same
        // bar.
        UIFrameworkServices.DialogBarService.addControl("RibbonTestsBar", "7", true, true, false);
        fixed (char* bar = "RibbonTestsBar")
        {
            Assert.True(Module1.IsPromotedControl(access, 7, bar));
        }
        RibbonToolTip toolTip = new RibbonToolTip();
        item.ToolTip = toolTip;
        // After being set on a ribbon item, the tool tip has help turned off.
        Assert.False(toolTip.IsHelpEnabled);
    }

    [Fact]
    public void ContextualSearchSkipsNormalTabs()
    {
        ARibbonControlWrapper* ribbon = Ribbon(Tab(false, new RibbonCommandItem { Id = "ID_RT_MOVE" }, new RibbonCommandItem { Id = "ID_RT_ONLY" }),
            Tab(true, new RibbonCommandItem { Id = "ID_RT_MOVE", IsEnabled = false }));
        // The same id is enabled in the normal tab and disabled in the contextual one, so the flag
        // decides which item is found.
        Assert.True(Module1.IsRibbonCommandEnabled(ribbon, Revit.Text("ID_RT_MOVE"), false));
        Assert.False(Module1.IsRibbonCommandEnabled(ribbon, Revit.Text("ID_RT_MOVE"), true));
        // ID_RT_ONLY exists only in a normal tab, so a contextual execute finds nothing and writes
        // nothing.
        Assert.Equal("", Execute(ribbon, "ID_RT_ONLY", true));
    }

    [Fact]
    public void ItemIsFoundByItsBarControlId()
    {
        ARibbonControlWrapper* ribbon = Ribbon(Tab(false, new RibbonCommandItem { Id = "ID_RT_COPY", Tag = new BarControlId { ControlId = "BAR_RT_COPY" }, CommandHandler = new TestCommand() }));
        // The id matches the tag's ControlId, and executing runs the item whose Id is ID_RT_COPY.
        Assert.True(Module1.IsRibbonCommandEnabled(ribbon, Revit.Text("BAR_RT_COPY"), false));
        Assert.Equal("TestCommand: executed ID_RT_COPY", Execute(ribbon, "BAR_RT_COPY", false).Trim());
    }

    [Fact]
    public void EmptyCommandIdFindsNothing()
    {
        ARibbonControlWrapper* ribbon = Ribbon(Tab(false, new RibbonCommandItem { Id = "" }));
        // An empty id matches nothing, not even an item whose Id is empty.
        Assert.False(Module1.IsRibbonCommandEnabled(ribbon, Revit.Text(""), false));
        Assert.Equal("", Execute(ribbon, "", false));
        Assert.False(Module1.IsCommandAvailable(access, Revit.Text("")));
    }

    [Fact]
    public void CommandInNowhereIsNotAvailable()
    {
        ARibbonControlWrapper* ribbon = Ribbon(Tab(false, new RibbonCommandItem { Id = "ID_RT_MOVE" }));
        Assert.False(Module1.IsRibbonCommandEnabled(ribbon, Revit.Text("ID_RT_NOWHERE"), false));
        Assert.False(Module1.IsCommandAvailable(access, Revit.Text("ID_RT_NOWHERE")));
    }
}
