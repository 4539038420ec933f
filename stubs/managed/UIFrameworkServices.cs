// Stand-in for Revit's UIFrameworkServices: the services that UIFrameworkInterop hands its calls to,
// keeping what they are given and printing a line where they receive data.
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Windows;

namespace UIFrameworkServices
{
    public struct CanExecuteReturn
    {
        public bool Enabled { get; set; }

        public bool Visible { get; set; }
    }

    public static class DialogBarService
    {
        private class Control
        {
            public bool Enabled;
            public bool Visible;
            public bool Checked;
        }

        private static readonly Dictionary<string, Dictionary<string, Control>> bars = new Dictionary<string, Dictionary<string, Control>>();

        public static void addControl(string id, string controlId, bool enabled, bool visible, bool isChecked)
        {
            if (!bars.ContainsKey(id))
            {
                bars[id] = new Dictionary<string, Control>();
            }
            bars[id][controlId] = new Control { Enabled = enabled, Visible = visible, Checked = isChecked };
        }

        private static Control find(string id, string controlId)
        {
            Dictionary<string, Control> bar;
            Control control;
            return bars.TryGetValue(id, out bar) && bar.TryGetValue(controlId, out control) ? control : null;
        }

        public static bool hidePromotedControl(string id, string controlId)
        {
            Control control = find(id, controlId);
            if (control == null || !control.Visible)
            {
                return false;
            }
            control.Visible = false;
            Console.WriteLine("DialogBarService: hid " + id + "/" + controlId);
            return true;
        }

        public static void resizeDBar(List<string> ids)
        {
            Console.WriteLine("DialogBarService: resized " + string.Join(", ", ids));
        }

        public static bool simulateCommandOnBar(string id, string controlId)
        {
            Control control = find(id, controlId);
            if (control == null || !control.Enabled)
            {
                return false;
            }
            Console.WriteLine("DialogBarService: command on " + id + "/" + controlId);
            return true;
        }

        public static CanExecuteReturn? canExecute(string id, string controlId)
        {
            Control control = find(id, controlId);
            if (control == null)
            {
                return null;
            }
            return new CanExecuteReturn { Enabled = control.Enabled, Visible = control.Visible };
        }

        public static bool isChecked(string id, string controlId)
        {
            Control control = find(id, controlId);
            return control != null && control.Checked;
        }
    }

    public static class CommCtrConnector
    {
        public static void RecordJournalAndCIPEvent(string text, string detail, bool journal)
        {
            Console.WriteLine("CommCtrConnector journal: " + text + (detail == null ? "" : " | " + detail));
        }

        public static void AddProductDownloadsUrl()
        {
            Console.WriteLine("CommCtrConnector: product downloads URL added");
        }

        public static void DisposeInfoCenterPaletteManager()
        {
            ComponentManager.InfoCenterPaletteManager = null;
            Console.WriteLine("CommCtrConnector: InfoCenter palettes disposed");
        }

        public static void InvokeHelp(string chmFilename, string topic)
        {
            Console.WriteLine("CommCtrConnector: help " + chmFilename + " topic " + topic);
        }

        public static void SetProperty(string name, string value)
        {
            Console.WriteLine("CommCtrConnector: InfoCenter property " + name + "=" + value);
        }
    }

    public static class ComponentHostService
    {
        public static void Initialize()
        {
            Console.WriteLine("ComponentHostService initialized");
        }
    }

    public static class JournalUIAutomation
    {
        private static bool journaling;
        private static readonly List<string> targets = new List<string>();

        public static void registerTarget(string target)
        {
            targets.Add(target);
            Console.WriteLine("JournalUIAutomation: target " + target + " registered");
        }

        public static void startJournaling()
        {
            journaling = true;
            Console.WriteLine("JournalUIAutomation: journaling started");
        }

        public static void stopJournaling()
        {
            journaling = false;
            Console.WriteLine("JournalUIAutomation: journaling stopped");
        }

        public static void playBack(string journal)
        {
            Console.WriteLine("JournalUIAutomation: played back " + journal + (journaling ? " while journaling" : "") + " on " + targets.Count + " targets");
        }
    }

    public static class JournalRibbonEvent
    {
        public static void playBack(string journal)
        {
            Console.WriteLine("JournalRibbonEvent: played back " + journal);
        }
    }

    public static class UIStateManager
    {
        public static void SaveState(string file)
        {
            File.WriteAllText(file, "Theme=" + ComponentManager.CurrentTheme);
            Console.WriteLine("UIStateManager: state saved to " + file);
        }

        public static void LoadState(string file)
        {
            string[] entry = File.ReadAllText(file).Split('=');
            ComponentManager.CurrentTheme = (Autodesk.Internal.Windows.Themes)Enum.Parse(typeof(Autodesk.Internal.Windows.Themes), entry[1]);
            Console.WriteLine("UIStateManager: state loaded from " + file);
        }
    }
}
