// Plays Revit's native side: starts the UI framework as Revit does, loads a little ribbon content, creates
// the wrappers through the DLLAccess Create… functions, then makes the Module1 call that each input line
// names ("Name arg …", or "Type.Name arg …" for the native types' helpers) and prints what it returns.
// "raise Event …" has the InfoCenter palette manager raise one of its events, as a user's click would;
// "messages" reads the window messages posted to Revit's windows; "currentDocumentUIType 2" sets Revit's current document UI type.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Input;
using Autodesk.Internal.InfoCenter;
using Autodesk.Private.InfoCenter;
using Autodesk.Windows;
using Autodesk.Windows.ToolBars;
using UIFramework;
using UIFrameworkServices;

/// <summary>
/// Every native block a call may need is put into objects before the first input line is read,
/// because Call looks up pointer parameters there by their pointee type.
/// </summary>
internal static unsafe class Program
{
    // The native objects that Revit holds, by type: each call gets the one its parameter names.
    private static readonly Dictionary<Type, IntPtr> objects = new Dictionary<Type, IntPtr>();

    /// <summary>
    /// Always runs; Execute casts its parameter to RibbonItem, so a parameter of another type
    /// throws InvalidCastException.
    /// </summary>
    private class RevitCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            Console.WriteLine("Revit command handler: executed " + ((RibbonItem)parameter).Id);
        }
    }

    /// <summary>
    /// Records the new block under type, replacing any earlier one, and returns it so callers can
    /// write fields into it at once.
    /// </summary>
    private static IntPtr Allocate(Type type, uint size)
    {
        return objects[type] = (IntPtr)Module1.AllocateMemory(size);
    }

    /// <summary>
    /// One panel holds the items in the given order; a contextual tab starts inactive, so only
    /// Modify starts active.
    /// </summary>
    private static RibbonTab Tab(string id, bool contextual, params RibbonItem[] items)
    {
        RibbonTab tab = new RibbonTab { Id = id, IsContextualTab = contextual, IsActive = !contextual };
        RibbonPanel panel = new RibbonPanel();
        panel.Items.AddRange(items);
        tab.Panels.Add(panel);
        return tab;
    }

    // What Revit puts into the ribbon library and the UI framework when it loads its ribbon.
    private static void LoadRibbonContent()
    {
        // ID_EDIT_MOVE sits on both tabs, enabled on Modify and disabled on the contextual tab;
        // only ID_EDIT_COPY has a BarControlId tag and a command handler.
        RevitRibbonControl ribbon = RevitRibbonControl.RibbonControl;
        ribbon.Tabs.Add(Tab("Modify", false, new TypeSelector { Id = "TypeSelector" }, new RibbonCommandItem { Id = "ID_EDIT_MOVE" },
            new RibbonCommandItem { Id = "ID_EDIT_COPY", Tag = new BarControlId { ControlId = "BAR_COPY" }, CommandHandler = new RevitCommand() },
            new DesignOptionCombo { Id = "DesignOptions" }, new WorkSetCombo { Id = "workset_option" }));
        ribbon.Tabs.Add(Tab("Modify | Walls", true, new RibbonCommandItem { Id = "ID_EDIT_MOVE", IsEnabled = false }, new RibbonCommandItem { Id = "ID_WALL_FLIP" }));
        // Each ComponentManager slot gets a fresh object before its collections are filled, since
        // each Add goes through the property just set.
        ComponentManager.QuickAccessToolBar = new QuickAccessToolBarSource();
        ComponentManager.QuickAccessToolBar.StandardCommands.Add(new RibbonCommandItem { Id = "ID_UNDO" });
        ComponentManager.QuickAccessToolBar.StandardCommands.Add(new TypeSelector { Id = "TypeSelector" });
        ComponentManager.InfoCenterToolBar = new Autodesk.Private.Windows.ToolBars.ToolBarControl { Source = new ToolBarSource() };
        ComponentManager.InfoCenterToolBar.Source.Items.Add(new RibbonItem { Id = "ID_INFOCENTER_SEARCH" });
        ComponentManager.InfoCenterToolBarHost = new Autodesk.Private.Windows.ToolBars.ToolBarHost { Handle = (IntPtr)300 };
        ComponentManager.ApplicationMenu = new ApplicationMenu { ExitButton = new RibbonItem { Id = "ID_APP_EXIT" }, MenuContent = new MenuContent() };
        ComponentManager.ApplicationMenu.MenuContent.Items.Add(new ApplicationMenuItem { Id = "ID_FILE_EXPORT", Items = new List<RibbonItem> { new RibbonItem { Id = "ID_EXPORT_DWG" } } });
        // The menu's own list holds only A.rvt, while AddRecentDocument then adds A.rvt with true
        // and B.rvt with false.
        ComponentManager.ApplicationMenu.MenuContent.RecentDocuments = new List<RibbonItem> { new RibbonItem { Id = "C:/Projects/A.rvt" } };
        RevitApplicationMenu.AddRecentDocument("C:/Projects/A.rvt", true);
        RevitApplicationMenu.AddRecentDocument("C:/Projects/B.rvt", false);
        RevitApplicationFrameStatusBar.mStandardStatusBarTray = new StatusBarTraySource();
        RevitApplicationFrameStatusBar.mStandardStatusBarTray.Items.Add(new ToolBarSource());
        RevitApplicationFrameStatusBar.mStandardStatusBarTray.Items[0].Items.Add(new RibbonItem { Id = "ID_WORKSETS" });
        DialogBarService.addControl("OptionsBar", "1001", true, true, false);
        DialogBarService.addControl("OptionsBar", "1002", true, true, true);
    }

    // Revit's objects that no function of the DLL creates: it allocates them itself.
    private static void CreateRevitObjects()
    {
        // Each size equals that type's StructLayout Size; the ReloadXamlHandler block gets 49829
        // in its last four bytes (offset 12 of 16) and the JournalUIState block gets 1 at offset 4
        // of 8.
        Allocate(typeof(ApplicationStatusBarWrapper), 8);
        *(int*)((long)Allocate(typeof(ReloadXamlHandler), 16) + 12) = 49829;
        *(int*)((long)Allocate(typeof(JournalUIState), 8) + 4) = 1;
        Allocate(typeof(DebugJournalUIState), 8);
        Allocate(typeof(ShortcutDialogHandler), 4);
        Allocate(typeof(ShortcutsFileIO), 40);
        Allocate(typeof(ReloadXamlScope), 1);
        Allocate(typeof(ApplicationStatusBarWrapperBase.ControlState), 3);
        foreach (Type carrier in new[] { typeof(GcHandleCarrier), typeof(GcHandleHolder), typeof(GcHandleSlot), typeof(GcHandleBox), typeof(GcHandleCell) })
        {
            Allocate(carrier, 4);
        }
        // One 4-byte block serves three views: the recorded AdWindowsTaskDialogAutoResolve, a
        // GcHandleBox given an empty handle, and a TaskDialogHandle given the TaskDialog, the view
        // that ShowTaskDialog reads.
        AdWindowsTaskDialogAutoResolve* dialog = (AdWindowsTaskDialogAutoResolve*)Allocate(typeof(AdWindowsTaskDialogAutoResolve), 4);
        Module1.AllocateEmptyHandle((GcHandleBox*)dialog);
        Module1.SetTaskDialogTarget((TaskDialogHandle*)dialog, new TaskDialog { WindowTitle = "Duplicate instances" });
    }

    // An edit-mode manager as Revit lays it out: its runtime class, then whether its edit mode is active.
    private static IntPtr EditModeManager(string kind)
    {
        // The flag sits at offset IntPtr.Size, so on a 64-bit process the pointer fills bytes 0–7
        // and the flag 8–11, and on a 32-bit one 0–3 and 4–7; 16 bytes fit both.
        IntPtr manager = (IntPtr)Module1.AllocateMemory(16);
        ARuntimeClass* runtimeClass = kind == "sketch" ? Module1.GetSketchEditRuntimeClass() : kind == "multisketch" ? Module1.GetMultiSketchRuntimeClass() : GetEditModeRuntimeClass();
        *(IntPtr*)manager = (IntPtr)Module1.ToCRuntimeClass(runtimeClass);
        *(int*)((long)manager + IntPtr.Size) = 1;
        return manager;
    }

    [DllImport("RevitNative")]
    private static extern ARuntimeClass* GetEditModeRuntimeClass();

    /// <summary>
    /// Main calls it with a null window and a 0–0 filter until it returns 0, reading the window
    /// from the buffer's first int and the message from its second.
    /// </summary>
    [DllImport("RevitNative")]
    private static extern int PeekMessageW(int* msg, IntPtr hwnd, uint filterMin, uint filterMax, uint remove);

    /// <summary>
    /// Tried in order: string, bool, char, enum, other primitives, RibbonItem types, then pointers
    /// by pointee; a bad word throws FormatException, OverflowException or ArgumentException, which
    /// Main reports as a bad argument.
    /// </summary>
    private static object Argument(Type type, string text)
    {
        if (type == typeof(string))
        {
            return text;
        }
        if (type == typeof(bool))
        {
            // "1" and "true" in any casing give true; "yes", "0" and every other word give false.
            return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
        }
        if (type == typeof(char))
        {
            return text[0];
        }
        if (type.IsEnum)
        {
            // Enum.Parse takes a name or a number, so "2" works even for an enum without members.
            return Enum.Parse(type, text);
        }
        if (type.IsPrimitive)
        {
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        // A new item of that type is made with the word as its Id; it is not the ribbon's own item
        // with that Id.
        if (typeof(RibbonItem).IsAssignableFrom(type))
        {
            RibbonItem item = (RibbonItem)Activator.CreateInstance(type);
            item.Id = text;
            return item;
        }
        Type element = type.GetElementType();
        IntPtr pointer;
        // The fixed block pins the word only for the AssignString call.
        if (element == typeof(AString))
        {
            pointer = (IntPtr)Module1.AllocateMemory(4);
            Module1.InitializeString((AString*)pointer);
            fixed (char* chars = text)
            {
                Module1.AssignString((AString*)pointer, chars);
            }
        }
        else if (element == typeof(char))
        {
            pointer = Marshal.StringToHGlobalUni(text);
        }
        else if (element == typeof(EditModeMgr))
        {
            pointer = text == "null" ? IntPtr.Zero : EditModeManager(text);
        }
        else
        {
            // A handle, or a native structure given as its 32-bit fields ("a,b,c").
            int[] fields = text.Split(',').Select(int.Parse).ToArray();
            // One number is the pointer value itself, so "5" passes 5; several fill a block of
            // 4-byte ints, so "1,2,3" passes 12 bytes holding 1, 2, 3.
            pointer = fields.Length == 1 ? (IntPtr)fields[0] : Marshal.AllocHGlobal(4 * fields.Length);
            if (fields.Length > 1)
            {
                Marshal.Copy(fields, 0, pointer, fields.Length);
            }
        }
        return pointer;
    }

    /// <summary>
    /// Chosen by the declared return type: void prints "done", a ControlState pointer its three
    /// bytes, another pointer null or hex, a ribbon item its Id, anything else invariant-culture
    /// text.
    /// </summary>
    private static string Show(object value, Type type)
    {
        if (type == typeof(void))
        {
            return "done";
        }
        if (value is Pointer)
        {
            byte* pointer = (byte*)Pointer.Unbox(value);
            if (type == typeof(ApplicationStatusBarWrapperBase.ControlState*))
            {
                // Bytes 1, 0, 1 print "enabled 1, visible 0, checked 1".
                return "enabled " + pointer[0] + ", visible " + pointer[1] + ", checked " + pointer[2];
            }
            return pointer == null ? "null" : "0x" + ((long)pointer).ToString("x");
        }
        RibbonItem item = value as RibbonItem;
        return item != null ? "item " + item.Id : value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    private static void Call(string[] words)
    {
        string[] names = words[0].Split('.');
        // "Type.Name" takes the type by full name from Module1's assembly; a type not found there
        // gives "unknown call".
        Type owner = names.Length == 1 ? typeof(Module1) : typeof(Module1).Assembly.GetType(names[0]);
        string name = names[names.Length - 1];
        MethodInfo[] methods = owner == null ? new MethodInfo[0] : owner.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == name).ToArray();
        if (methods.Length == 0)
        {
            Console.WriteLine("unknown call: " + words[0]);
            return;
        }
        // The first overload whose count of non-held parameters equals the words after the name
        // wins, else the first one found; for "Foo 7" against Foo(InfoCenterWrapper*, int) and
        // Foo(int, int), the first wins since its wrapper is held.
        MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Count(p => !Held(p)) == words.Length - 1) ?? methods[0];
        ParameterInfo[] parameters = method.GetParameters();
        object[] arguments = new object[parameters.Length];
        int next = 1;
        for (int i = 0; i < parameters.Length; i++)
        {
            // Held arguments take no word, so the words fill the other parameters left to right
            // and surplus words are ignored.
            if (Held(parameters[i]))
            {
                Type held = parameters[i].ParameterType.GetElementType();
                // CopyFrom's target parameter gets a fresh 8-byte block rather than the held
                // object of its type.
                arguments[i] = parameters[i].Name == "target" && name == "CopyFrom" ? (IntPtr)Module1.AllocateMemory(8) : objects[held];
            }
            else if (next < words.Length)
            {
                arguments[i] = Argument(parameters[i].ParameterType, words[next++]);
            }
            else
            {
                Console.WriteLine(words[0] + ": missing argument " + parameters[i].Name);
                return;
            }
        }
        try
        {
            // The method's own exceptions come wrapped in TargetInvocationException and print the
            // inner one; conversion errors happen before Invoke and reach Main's catch.
            Console.WriteLine(words[0] + " -> " + Show(method.Invoke(null, arguments), method.ReturnType));
        }
        catch (TargetInvocationException exception)
        {
            Console.WriteLine(words[0] + " threw " + exception.InnerException.GetType().Name + ": " + exception.InnerException.Message);
        }
    }

    // A parameter that takes one of the native objects that Revit holds rather than an input.
    private static bool Held(ParameterInfo parameter)
    {
        // Other pointers, such as AString* or char*, are built from input by Argument.
        Type type = parameter.ParameterType;
        return type.IsPointer && objects.ContainsKey(type.GetElementType());
    }

    private static void Main()
    {
        // The access block is recorded in objects too, so calls taking a
        // DLLAccess_UIFrameworkInteropImpl* receive it.
        DLLAccess_UIFrameworkInteropImpl* access = (DLLAccess_UIFrameworkInteropImpl*)Allocate(typeof(DLLAccess_UIFrameworkInteropImpl), 4);
        // The framework starts first, and the five wrappers are created last, after the ribbon
        // content and the native blocks exist, each from the same access object.
        Module1.InitializeUIFramework(access);
        LoadRibbonContent();
        CreateRevitObjects();
        objects[typeof(InfoCenterWrapper)] = (IntPtr)Module1.CreateInfoCenterWrapper(access, (HWND__*)200);
        objects[typeof(AppMenuWrapper)] = (IntPtr)Module1.CreateAppMenuWrapper(access);
        objects[typeof(QuickAccessToolbarWrapper)] = (IntPtr)Module1.CreateQuickAccessToolbarWrapper(access);
        objects[typeof(ARibbonControlWrapper)] = (IntPtr)Module1.CreateRibbonControlWrapper(access);
        objects[typeof(JournalUIAutomationWrapper)] = (IntPtr)Module1.CreateJournalUIAutomationWrapper(access);
        Console.WriteLine("Revit is ready: one call a line");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are removed, so blank lines and repeated spaces are dropped and no
            // word can hold a space.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                if (words[0] == "raise")
                {
                    Raise(words);
                }
                else if (words[0] == "messages")
                {
                    int[] message = new int[4];
                    fixed (int* buffer = message)
                    {
                        while (PeekMessageW(buffer, IntPtr.Zero, 0, 0, 1) != 0)
                        {
                            Console.WriteLine("window " + message[0] + " got message 0x" + message[1].ToString("x"));
                        }
                    }
                }
                else if (typeof(Module1).GetField(words[0], BindingFlags.Static | BindingFlags.NonPublic) is FieldInfo global && words.Length == 2)
                {
                    // A native global that Revit's side sets, such as the current document UI type.
                    global.SetValue(null, Argument(global.FieldType, words[1]));
                    // The word is echoed as typed, so "currentDocumentUIType 2" prints "= 2" while
                    // enum value 2 is stored.
                    Console.WriteLine(words[0] + " = " + words[1]);
                }
                else
                {
                    // A Module1 field named with other than one value also lands here and gets
                    // "unknown call" unless a method shares the name.
                    Call(words);
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is OverflowException || exception is ArgumentException)
            {
                // Only conversion errors are caught; any other exception leaves Main and ends the
                // program.
                Console.WriteLine(words[0] + ": bad argument (" + exception.Message + ")");
            }
        }
    }

    // raise Event [Sender[:PaletteName]] [Property=Value …]: the palette manager raises the event; the
    // arguments' type is the event's, its properties (and for the collection events Add=/Remove= a unit's name) set from the line.
    private static void Raise(string[] words)
    {
        // The event is read as the non-public field in which a field-like event keeps its
        // delegate; with no subscribers it is null and nothing runs, yet "raised" is still
        // printed.
        PaletteMgr manager = ComponentManager.InfoCenterPaletteManager;
        FieldInfo field = words.Length > 1 ? typeof(PaletteMgr).GetField(words[1], BindingFlags.Instance | BindingFlags.NonPublic) : null;
        if (manager == null || field == null)
        {
            Console.WriteLine("no such event");
            return;
        }
        Delegate handlers = (Delegate)field.GetValue(manager);
        // The delegate's second parameter type decides the arguments: EventArgs.Empty for
        // EventArgs, nothing until an Add= or Remove= word for collection changes, otherwise a new
        // instance filled from the line.
        Type argumentsType = field.FieldType.GetMethod("Invoke").GetParameters()[1].ParameterType;
        object sender = null;
        object arguments = argumentsType == typeof(EventArgs) ? EventArgs.Empty : argumentsType == typeof(NotifyCollectionChangedEventArgs) ? null : Activator.CreateInstance(argumentsType);
        foreach (string word in words.Skip(2))
        {
            string[] pair = word.Split(new[] { '=' }, 2);
            if (pair.Length == 1)
            {
                // "Foo:Bar" creates Autodesk.Private.InfoCenter.Foo if InfoPalette's assembly has
                // it, else a plain object, and names it Bar if it is an InfoPalette; a later
                // sender word replaces an earlier one.
                string[] senderName = pair[0].Split(':');
                sender = Activator.CreateInstance(typeof(InfoPalette).Assembly.GetType("Autodesk.Private.InfoCenter." + senderName[0]) ?? typeof(object));
                if (sender is InfoPalette palette && senderName.Length > 1)
                {
                    palette.PaletteName = senderName[1];
                }
            }
            else if (argumentsType == typeof(NotifyCollectionChangedEventArgs))
            {
                // "Add=X" adds a unit named X, any other key removes one, and "null" gives a null
                // unit; each such word replaces the arguments built before it.
                ConfigurationUnit unit = pair[1] == "null" ? null : new ConfigurationUnit { Name = pair[1], Checked = true, DisplayNum = 5, Url = "https://example.com/" + pair[1] };
                arguments = new NotifyCollectionChangedEventArgs(pair[0] == "Add" ? NotifyCollectionChangedAction.Add : NotifyCollectionChangedAction.Remove, new List<ConfigurationUnit> { unit });
            }
            else
            {
                PropertyInfo property = argumentsType.GetProperty(pair[0]);
                FieldInfo member = argumentsType.GetField(pair[0]);
                if (property == null && member == null)
                {
                    Console.WriteLine("raise: no such property " + pair[0]);
                    return;
                }
                Type memberType = property?.PropertyType ?? member.FieldType;
                // Uri members are built here because Argument has no Uri case.
                object value = memberType == typeof(Uri) ? new Uri(pair[1]) : Argument(memberType, pair[1]);
                if (property != null)
                {
                    property.SetValue(arguments, value);
                }
                else
                {
                    member.SetValue(arguments, value);
                }
            }
        }
        try
        {
            // With no sender word the sender is null; a throwing subscriber stops those after it,
            // and its error prints instead of "raised".
            handlers?.DynamicInvoke(sender, arguments);
        }
        catch (TargetInvocationException exception)
        {
            Console.WriteLine(words[1] + " threw " + exception.InnerException.GetType().Name + ": " + exception.InnerException.Message);
            return;
        }
        Console.WriteLine("raised " + words[1]);
    }
}
