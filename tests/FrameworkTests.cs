/*
 * Tests for the UI framework entry points on Module1: startup, reloading external XAML, saving UI
 * state, the theme, the enhanced tooltip, edit mode and the document UI type. Most tests change
 * shared static state, such as the XAML directory, the ribbon holder, the theme or the current
 * document UI type, and put it back in a finally block so that the next test starts from the same
 * state. Revit.Output runs an action and returns what it wrote, so the expected console lines
 * serve as the observable result. Carriage returns are stripped before comparing so that line
 * endings do not matter.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Autodesk.Internal.Windows;
using Autodesk.Windows;
using UIFramework;
using UIFrameworkInterop;
using Xunit;

public unsafe class FrameworkTests
{
    /// <summary>
    /// One interop access object serves every test in the class and is passed as the first argument
    /// to most Module1 calls.
    /// </summary>
    private static readonly DLLAccess_UIFrameworkInteropImpl* access = Revit.New<DLLAccess_UIFrameworkInteropImpl>(4);

    private const string other = "/tmp/FrameworkTestsXaml";

    /// <summary>
    /// This is the expected log line for loading the task XAML from the test directory. The startup
    /// and reload tests both end their output with it.
    /// </summary>
    private const string loaded = "RevitRibbonControl: loaded /UIFramework;component/ExternalXAML/TaskFiles.xaml from " + other + "\n";

    [DllImport("RevitNative")]
    private static extern ARuntimeClass* GetEditModeRuntimeClass();

    /// <summary>
    /// Builds a 16-byte edit mode manager. Its first pointer-sized slot holds the converted runtime
    /// class and the int after it is set to 1, so IsEditModeActive can be handed a manager of a
    /// chosen kind.
    /// </summary>
    private static EditModeMgr* Manager(ARuntimeClass* runtimeClass)
    {
        byte* manager = (byte*)Module1.AllocateMemory(16);
        *(IntPtr*)manager = (IntPtr)Module1.ToCRuntimeClass(runtimeClass);
        *(int*)(manager + IntPtr.Size) = 1;
        return (EditModeMgr*)manager;
    }

    /// <summary>
    /// Runs the action with the external XAML directory switched to the given one and restores the
    /// saved directory even when an assertion throws. Both set calls are wrapped in Revit.Output so
    /// that their log lines stay out of the test's own output.
    /// </summary>
    private static void WithExternalXaml(string directory, Action action)
    {
        string saved = Module1.GetExternalXamlDirectory();
        try
        {
            Revit.Output(() => Module1.SetExternalXamlDirectory(directory));
            action();
        }
        finally
        {
            Revit.Output(() => Module1.SetExternalXamlDirectory(saved));
        }
    }

    [Fact]
    public void InitializeUIFrameworkLoadsRibbonXamlAndStartsServices()
    {
        WithExternalXaml(other, () =>
        {
            // Clearing the holder first means the Same assertion below can only pass if
            // InitializeUIFramework stored the ribbon control itself.
            RibbonHolder.m_ribbon = null;
            string output = Revit.Output(() => Module1.InitializeUIFramework(access));
            // Startup must load the XAML from the test directory and then start the three services
            // in this order.
            Assert.Equal(loaded + "RvtTooltip initialized\nCommonUtility initialized\nComponentHostService initialized\n", output.Replace("\r", ""));
            Assert.Same(RevitRibbonControl.RibbonControl, RibbonHolder.m_ribbon);
            Assert.False(CommonUtility.LoadedExternalXaml);
        });
    }

    [Fact]
    public void XamlDirectorySetClearsCacheReloadUsesItReloadNeedsItNonDefault()
    {
        ReloadXamlHandler* handler = Revit.New<ReloadXamlHandler>(16);
        string CanRun()
        {
            string answers = "";
            // Each pass writes one id into the int at byte 12 of the handler before asking
            // CanReloadXaml. The answers are joined in array order, so "001" means only the last
            // id may run.
            foreach (int id in new[] { 49829, 49788, 32770 })
            {
                *(int*)((byte*)handler + 12) = id;
                answers += Module1.CanReloadXaml(handler, null) ? "1" : "0";
            }
            return answers;
        }
        WithExternalXaml(Module1.GetDefaultExternalXamlDirectory(), () =>
        {
            // Under the default directory only the last id is allowed; after switching away from
            // it, all three are.
            Assert.Equal("001", CanRun());
            string output = Revit.Output(() =>
            {
                Module1.SetExternalXamlDirectory(other);
                Module1.ReloadExternalXaml(access);
            });
            // Reloading first clears the cache for the new directory, then tells CommonUtility
            // about it, and then loads the XAML again.
            Assert.Equal("RevitRibbonControl: cached XAML of " + other + " cleared\nCommonUtility: external XAML directory " + other + "\n" + loaded, output.Replace("\r", ""));
            Assert.Equal("111", CanRun());
        });
    }

    [Fact]
    public void SaveUIStateHandsTheFileToTheStateManager()
    {
        // GetTempFileName creates the file, so it is deleted in finally whether or not the
        // assertion passes.
        string file = Path.GetTempFileName();
        try
        {
            Assert.Contains("UIStateManager: state saved to " + file, Revit.Output(() => Module1.SaveUIState(access, Revit.Text(file))));
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void ThemeOptionZeroIsLightOneDarkOthersNoChange()
    {
        Themes theme = ComponentManager.CurrentTheme;
        try
        {
            Revit.Output(() => Module1.SetThemeFromOption(access, 0));
            Assert.Equal(Themes.Light, ComponentManager.CurrentTheme);
            // Option 2 must leave the theme alone and write nothing.
            Assert.Equal("", Revit.Output(() => Module1.SetThemeFromOption(access, 2)));
            Revit.Output(() => Module1.SetThemeFromOption(access, 1));
            Assert.Equal(Themes.Dark, ComponentManager.CurrentTheme);
        }
        finally
        {
            Revit.Output(() => ComponentManager.CurrentTheme = theme);
        }
    }

    [Fact]
    public void TooltipShowsClosesAndSuppressAnswersPrevious()
    {
        // SuppressEnhancedTooltip returns the setting it replaces. Turning suppression on first is
        // what makes the tooltip report itself as suppressible.
        bool previous = Module1.SuppressEnhancedTooltip(access, true);
        Assert.Equal("EnhancedTooltip: shown 'Wall' (suppressible)\nEnhancedTooltip: closed\n", Revit.Output(() =>
        {
            Module1.ShowEnhancedTooltip(access, Revit.Text("Wall"));
            Module1.CloseEnhancedTooltip(access);
        }).Replace("\r", ""));
        // The earlier call set suppression to true, so restoring the previous value must report
        // true.
        Assert.True(Module1.SuppressEnhancedTooltip(access, previous));
    }

    [Fact]
    public void EditModeIsActiveForSketchAndMultiSketchOnly()
    {
        Assert.True(Module1.IsEditModeActive(access, Manager(Module1.GetSketchEditRuntimeClass())));
        Assert.True(Module1.IsEditModeActive(access, Manager(Module1.GetMultiSketchRuntimeClass())));
        Assert.False(Module1.IsEditModeActive(access, Manager(GetEditModeRuntimeClass())));
        // A null manager counts as no edit mode.
        Assert.False(Module1.IsEditModeActive(access, null));
    }

    [Fact]
    public void DocumentUITypeIsRevitsCurrentOne()
    {
        DocumentUIType saved = Module1.currentDocumentUIType;
        try
        {
            // The static is set directly and the check compares against it; it is restored in
            // finally.
            Module1.currentDocumentUIType = (DocumentUIType)3;
            Assert.True(Module1.IsDocumentUITypeActive(access, (DocumentUIType)3));
            Assert.False(Module1.IsDocumentUITypeActive(access, (DocumentUIType)2));
        }
        finally
        {
            Module1.currentDocumentUIType = saved;
        }
    }
}
