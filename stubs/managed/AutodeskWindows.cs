// Stand-in for Autodesk's ribbon library (AdWindows: Autodesk.Windows, Autodesk.Windows.ToolBars,
// Autodesk.Internal.Windows, Autodesk.Private.Windows.ToolBars): plain classes with the members that
// UIFrameworkInterop calls, keeping what they are given and printing a line where they receive data.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using Autodesk.Internal.InfoCenter;
using Autodesk.Internal.Windows;
using Autodesk.Private.Windows.ToolBars;
using Autodesk.Windows.ToolBars;

namespace Autodesk.Windows
{
    public class RibbonItem : INotifyPropertyChanged
    {
        private bool isEnabled = true;
        private object toolTip;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Id { get; set; }

        public object Tag { get; set; }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; Console.WriteLine("RibbonItem " + Id + ": IsEnabled=" + value); }
        }

        public object ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ToolTip")); }
        }
    }

    public class RibbonCommandItem : RibbonItem
    {
        public ICommand CommandHandler { get; set; }
    }

    public class RibbonMenuItem : RibbonCommandItem
    {
        public List<RibbonItem> Items { get; set; }
    }

    public class ApplicationMenuItem : RibbonMenuItem
    {
    }

    public class RibbonSplitButton : RibbonCommandItem
    {
    }

    public class RibbonListButton : RibbonCommandItem
    {
    }

    public class RibbonPanel
    {
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonTab
    {
        public string Id { get; set; }

        public bool IsContextualTab { get; set; }

        public bool IsActive { get; set; }

        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
    }

    public class RibbonControl
    {
        private RibbonAutoHideMode autoHideMode;

        public Collection<RibbonTab> Tabs { get; } = new Collection<RibbonTab>();

        public RibbonAutoHideMode AutoHideMode
        {
            get { return autoHideMode; }
            set { autoHideMode = value; Console.WriteLine("RibbonControl: AutoHideMode=" + value); }
        }

        public RibbonItem FindItem(string id, bool searchActiveTabOnly)
        {
            foreach (RibbonTab tab in Tabs)
            {
                if (searchActiveTabOnly && !tab.IsActive)
                {
                    continue;
                }
                foreach (RibbonPanel panel in tab.Panels)
                {
                    RibbonItem item = panel.Items.Find(i => i.Id == id);
                    if (item != null)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
    }

    public class RibbonToolTipBase
    {
        public bool IsHelpEnabled { get; set; } = true;
    }

    public class RibbonToolTip : RibbonToolTipBase
    {
    }

    public class MenuContent
    {
        public List<RibbonItem> OpenDocuments { get; set; }

        public List<RibbonItem> RecentDocuments { get; set; }

        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class ApplicationMenu
    {
        public RibbonItem OpenDocumentsButton { get; set; }

        public RibbonItem RecentDocumentsButton { get; set; }

        public RibbonItem ExitButton { get; set; }

        public RibbonItem OptionsButton { get; set; }

        public MenuContent MenuContent { get; set; }
    }

    public class TaskDialog
    {
        public string WindowTitle { get; set; }

        /// <summary>
        /// Only writes the window title to the console. Unlike the real TaskDialog, it displays no
        /// window.
        /// </summary>
        public void Show()
        {
            Console.WriteLine("TaskDialog shown: " + WindowTitle);
        }
    }

    public static class ComponentManager
    {
        private static Themes currentTheme;

        public static bool AreKeyTipsVisible { get; private set; }

        public static RibbonControl Ribbon { get; set; }

        public static ToolBarHost InfoCenterToolBarHost { get; set; }

        public static PaletteMgr InfoCenterPaletteManager { get; set; } = new PaletteMgr();

        public static QuickAccessToolBarLocation QuickAccessToolBarLocation { get; set; }

        public static ApplicationMenu ApplicationMenu { get; set; }

        public static QuickAccessToolBarSource QuickAccessToolBar { get; set; }

        public static ToolBarControl InfoCenterToolBar { get; set; }

        public static Themes CurrentTheme
        {
            get { return currentTheme; }
            set { currentTheme = value; Console.WriteLine("ComponentManager: CurrentTheme=" + value); }
        }

        // Alt (WM_SYSKEYDOWN with VK_MENU) toggles the key tips, Escape (WM_KEYDOWN with VK_ESCAPE) hides them.
        public static bool ProcessKey(uint message, IntPtr wParam, IntPtr lParam, IntPtr hwnd)
        {
            Console.WriteLine("ComponentManager.ProcessKey: message " + message + " key " + wParam);
            if (message == 0x104 && wParam.ToInt32() == 0x12)
            {
                AreKeyTipsVisible = !AreKeyTipsVisible;
                return true;
            }
            if (message == 0x100 && wParam.ToInt32() == 0x1B && AreKeyTipsVisible)
            {
                AreKeyTipsVisible = false;
                return true;
            }
            return false;
        }
    }
}

namespace Autodesk.Windows.ToolBars
{
    public enum QuickAccessToolBarLocation
    {
        AboveRibbon,
        BelowRibbon
    }

    public class QuickAccessToolBarSource
    {
        public List<RibbonItem> StandardCommands { get; } = new List<RibbonItem>();
    }

    public class ToolBarSource
    {
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class ToolBarSourceCollection : Collection<ToolBarSource>
    {
    }

    public class ToolBarTraySource
    {
        public ToolBarSourceCollection Items { get; } = new ToolBarSourceCollection();
    }

    public class StatusBarTraySource : ToolBarTraySource
    {
        /// <summary>
        /// Only writes the window handle to the console and leaves both arguments unchanged. The
        /// real method attaches the tray as the root visual of the given HwndSource, so no status
        /// bar appears here.
        /// </summary>
        public static void ApplyRootVisual(System.Windows.Interop.HwndSource source, StatusBarTraySource tray)
        {
            Console.WriteLine("StatusBarTraySource: root visual applied to window " + source.Handle);
        }
    }
}

namespace Autodesk.Internal.Windows
{
    public enum RibbonAutoHideMode
    {
        Off,
        Tabs,
        PanelTitles
    }

    public enum Themes
    {
        Light,
        Dark
    }

    public interface ITaskDialogVerificationHandler
    {
        void SetData(string sDlgId, string sVerificationHandlerData, string sDlgContent);
    }
}

namespace Autodesk.Private.Windows.ToolBars
{
    public class ToolBarControl
    {
        public ToolBarSource Source { get; set; }
    }

    public class ToolBarHost
    {
        public IntPtr Handle { get; set; }
    }
}
