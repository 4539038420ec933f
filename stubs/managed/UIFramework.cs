// Stand-in for Revit's managed UI framework (UIFramework): plain classes with the members that
// UIFrameworkInterop calls, keeping what they are given and printing a line where they receive data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using UIFrameworkServices;

namespace UIFramework
{
    public class RevitRibbonControl : RibbonControl
    {
        private static readonly HashSet<string> cachedXaml = new HashSet<string>();

        public static RevitRibbonControl RibbonControl { get; private set; }

        // Loads the ribbon's XAML definitions from the external XAML directory, creating the ribbon the first time.
        public static void loadXaml(Uri source)
        {
            string directory = CommonUtility.ExternalXAMLDirectory;
            bool cached = !cachedXaml.Add(directory);
            CommonUtility.LoadedExternalXaml = directory != CommonUtility.DefaultExternalXAMLDirectory;
            if (RibbonControl == null)
            {
                RibbonControl = new RevitRibbonControl();
                ComponentManager.Ribbon = RibbonControl;
            }
            Console.WriteLine("RevitRibbonControl: loaded " + source + " from " + directory + (cached ? " (cached)" : ""));
        }

        public static void clearCachedXaml(string directory)
        {
            cachedXaml.Remove(directory);
            Console.WriteLine("RevitRibbonControl: cached XAML of " + directory + " cleared");
        }

        public static void updateSketchGallery(string command)
        {
            Console.WriteLine("RevitRibbonControl: sketch gallery updated for '" + command + "'");
        }

        public void HostWindowMoved()
        {
            Console.WriteLine("RevitRibbonControl: host window moved");
        }

        public void HostWindowDestroyed()
        {
            Console.WriteLine("RevitRibbonControl: host window destroyed");
        }

        public void HostWindowResized(Size size)
        {
            Console.WriteLine("RevitRibbonControl: host window resized to " + size.Width + "x" + size.Height);
        }

        public void instrumentRibbonLaunch()
        {
            Console.WriteLine("RevitRibbonControl: ribbon launch instrumented");
        }

        public bool findRibbonItemByCommandControlId(string id)
        {
            ItemSearcherByCmdCtrlId searcher = new ItemSearcherByCmdCtrlId(id);
            RibbonTabWalker walker = new RibbonTabWalker(searcher);
            foreach (RibbonTab tab in Tabs)
            {
                walker.Tab = tab;
                walker.process();
                if (searcher.isProcessCanceled)
                {
                    return true;
                }
            }
            return false;
        }

        public void updateTypeSelectors()
        {
            Console.WriteLine("RevitRibbonControl: type selectors updated");
        }

        public void updateRbsSystemSelector(string panelName)
        {
            Console.WriteLine("RevitRibbonControl: system selector of " + panelName + " updated");
        }

        public bool isPromotedControl(uint controlId, string dialogDescriptor)
        {
            return DialogBarService.canExecute(dialogDescriptor, controlId.ToString()).HasValue;
        }

        public void clearDBarPanel(string dialogId)
        {
            Console.WriteLine("RevitRibbonControl: dialog bar panel " + dialogId + " cleared");
        }

        public void initDBarPanel(string dialogId)
        {
            Console.WriteLine("RevitRibbonControl: dialog bar panel " + dialogId + " initialized");
        }
    }

    public class ItemSearcherByCmdCtrlId
    {
        private readonly string id;

        public ItemSearcherByCmdCtrlId(string id)
        {
            this.id = id;
        }

        public bool isProcessCanceled { get; private set; }

        public RibbonItem Result { get; private set; }

        public void process(RibbonItem item)
        {
            BarControlId barControlId = ControlHelper.GetBarControlId(item);
            if (ControlHelper.GetCommandId(item) == id || (barControlId != null && barControlId.ControlId == id))
            {
                Result = item;
                isProcessCanceled = true;
            }
        }
    }

    public class RibbonTabWalker
    {
        private readonly ItemSearcherByCmdCtrlId searcher;

        public RibbonTabWalker(ItemSearcherByCmdCtrlId searcher)
        {
            this.searcher = searcher;
        }

        public RibbonTab Tab { get; set; }

        public void process()
        {
            foreach (RibbonPanel panel in Tab.Panels)
            {
                foreach (RibbonItem item in panel.Items)
                {
                    searcher.process(item);
                    if (searcher.isProcessCanceled)
                    {
                        return;
                    }
                }
            }
        }
    }

    public class BarControlId
    {
        public string ControlId { get; set; }
    }

    public static class ControlHelper
    {
        public static bool IsEnabled(RibbonCommandItem item)
        {
            return item.IsEnabled;
        }

        public static string GetCommandId(RibbonItem item)
        {
            return item.Id;
        }

        public static BarControlId GetBarControlId(RibbonItem item)
        {
            return item.Tag as BarControlId;
        }
    }

    public static class RibbonGlobalHandler
    {
        private class GlobalCommand : ICommand
        {
            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                Console.WriteLine("RibbonGlobalHandler: executed " + ((RibbonItem)parameter).Id);
            }
        }

        public static ICommand Command { get; } = new GlobalCommand();
    }

    public class RvtRibbonCombo : RibbonItem
    {
        public bool IsOpened { get; set; }
    }

    public class WorkSetCombo : RvtRibbonCombo
    {
        public void clear()
        {
            Console.WriteLine("WorkSetCombo cleared");
        }
    }

    public class DesignOptionCombo : RvtRibbonCombo
    {
        public void clear()
        {
            Console.WriteLine("DesignOptionCombo cleared");
        }

        public void BuildContent()
        {
            Console.WriteLine("DesignOptionCombo content built");
        }
    }

    public class TypeSelector : RibbonItem
    {
    }

    public static class RevitApplicationFrameStatusBar
    {
        private static string operation;
        private static bool userCanceled;
        private static double lower, upper, position, step, delay;
        private static IntPtr scope;

        public static StatusBarTraySource mStandardStatusBarTray;

        public static void BeginProgressIndicator(string curOperation, bool hasCancel, double lowerRange, double upperRange, double currPosition, double stepValue, double delayValue, IntPtr scopeInstance)
        {
            operation = curOperation;
            userCanceled = false;
            lower = lowerRange;
            upper = upperRange;
            position = currPosition;
            step = stepValue;
            delay = delayValue;
            scope = scopeInstance;
            Console.WriteLine("StatusBar: progress '" + operation + "' " + lower + ".." + upper + " at " + position + " step " + step + (hasCancel ? " with cancel" : ""));
        }

        public static void RemoveProgressIndicator()
        {
            Console.WriteLine("StatusBar: progress '" + operation + "' removed at " + position);
            operation = null;
            scope = IntPtr.Zero;
        }

        public static void SetRange(double lowerRange, double upperRange)
        {
            lower = lowerRange;
            upper = upperRange;
            Console.WriteLine("StatusBar: range " + lower + ".." + upper);
        }

        public static IntPtr GetCurrentPIScope()
        {
            return scope;
        }

        public static void IncrementProgressIndicator(double value)
        {
            position += value;
        }

        public static double GetStep()
        {
            return step;
        }

        public static void SetStep(double value)
        {
            step = value;
        }

        public static void StepIt()
        {
            position += step;
        }

        public static void SetPosition(double value)
        {
            position = value;
        }

        public static void OffsetPosition(double value)
        {
            position += value;
        }

        public static double GetPosition()
        {
            return position;
        }

        public static bool UserCancelled()
        {
            return userCanceled;
        }

        public static void SetUserCanceled(bool value)
        {
            userCanceled = value;
        }

        public static double GetDelay()
        {
            return delay;
        }

        public static void SetDelay(double value)
        {
            delay = value;
        }

        public static void SetText(string text)
        {
            Console.WriteLine("StatusBar: text '" + text + "'");
        }

        public static void SetMessageText(string text)
        {
            Console.WriteLine("StatusBar: prompt '" + text + "'");
        }
    }

    public static class RevitApplicationMenu
    {
        private static readonly Dictionary<string, bool> recentDocs = new Dictionary<string, bool>();

        public static void AddRecentDocument(string name, bool pinned)
        {
            recentDocs[name] = pinned;
        }

        public static void InitializeMenu()
        {
            if (ComponentManager.ApplicationMenu == null)
            {
                ComponentManager.ApplicationMenu = new ApplicationMenu { MenuContent = new MenuContent() };
            }
        }

        public static void Initialize()
        {
            InitializeMenu();
            Console.WriteLine("ApplicationMenu initialized");
        }

        public static void Show()
        {
            Console.WriteLine("ApplicationMenu shown");
        }

        public static void Hide()
        {
            Console.WriteLine("ApplicationMenu hidden");
        }

        public static int NumRecentDocs()
        {
            return recentDocs.Count;
        }

        public static bool IsDocPinned(string name)
        {
            bool pinned;
            return recentDocs.TryGetValue(name, out pinned) && pinned;
        }
    }

    public static class RevitQuickAccessToolbar
    {
        public static void InitializeUndoRedoButtons()
        {
            Console.WriteLine("QuickAccessToolbar: undo/redo buttons initialized");
        }

        public static void InitializeJournaling()
        {
            Console.WriteLine("QuickAccessToolbar: journaling initialized");
        }

        public static RibbonItem FindQuickAccessToolbarButton(string id)
        {
            return ComponentManager.QuickAccessToolBar?.StandardCommands.Find(i => i.Id == id);
        }
    }

    public static class DocSwitchManager
    {
        private static readonly List<string> documents = new List<string>();

        public static void onActivateDoc(string name)
        {
            documents.Remove(name);
            documents.Add(name);
            Console.WriteLine("DocSwitchManager: " + name + " activated, " + documents.Count + " open");
        }

        public static void onDeactiveDoc(string name)
        {
            Console.WriteLine("DocSwitchManager: " + name + " deactivated");
        }

        public static void onCloseDoc(string name)
        {
            documents.Remove(name);
            Console.WriteLine("DocSwitchManager: " + name + " closed, " + documents.Count + " open");
        }
    }

    public static class CommonUtility
    {
        private static string externalXAMLDirectory = DefaultExternalXAMLDirectory;

        public static bool LoadedExternalXaml { get; set; }

        public static string DefaultExternalXAMLDirectory
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExternalXAML"); }
        }

        public static string ExternalXAMLDirectory
        {
            get { return externalXAMLDirectory; }
            set { externalXAMLDirectory = value; Console.WriteLine("CommonUtility: external XAML directory " + value); }
        }

        public static void Initialize()
        {
            Console.WriteLine("CommonUtility initialized");
        }
    }

    public static class RvtTooltip
    {
        public static void Initialize()
        {
            Console.WriteLine("RvtTooltip initialized");
        }
    }

    public static class EnhancedTooltipImpl
    {
        private static bool suppressible;

        public static void Show(string text)
        {
            Console.WriteLine("EnhancedTooltip: shown '" + text + "'" + (suppressible ? " (suppressible)" : ""));
        }

        public static void Close()
        {
            Console.WriteLine("EnhancedTooltip: closed");
        }

        public static bool SuppressOnShow(bool value)
        {
            bool previous = suppressible;
            suppressible = value;
            return previous;
        }
    }

    public static class LineStyleComboEnabledState
    {
        public static void notifyNewTransactionPermittedChanged()
        {
            Console.WriteLine("LineStyleComboEnabledState: transaction-permitted changed");
        }
    }

    public static class ShortcutsHelper
    {
        public static void LoadCommands()
        {
            Console.WriteLine("ShortcutsHelper: commands loaded");
        }
    }
}
