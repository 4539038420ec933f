// Module1's wrapper constructors, the C++/CLI module start and exit (in the place of the CRT's managed
// startup code), and Revit's globals.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UIFramework;
using UIFrameworkServices;
using UIFrameworkInterop;

internal partial class Module1
{
    // Revit's current document UI type: a native global that Revit's side sets.
    [FixedAddressValueType]
    internal static DocumentUIType currentDocumentUIType;

    // The message posted to the InfoCenter's parent window once the InfoCenter starts.
    [FixedAddressValueType]
    internal static uint infoCenterInitializedMessage;

    /// <summary>
    /// Set once the at-exit list is set up, so later calls of InitializeDefaultDomain skip that
    /// step.
    /// </summary>
    [FixedAddressValueType]
    internal static bool perProcessInitialized;

    /// <summary>
    /// Set with nativeInitializedByModule once the window message is registered; while it is false,
    /// a second attempt is ruled by __native_startup_state.
    /// </summary>
    [FixedAddressValueType]
    internal static bool nativeInitialized;

    [FixedAddressValueType]
    internal static bool nativeInitializedByModule;

    [FixedAddressValueType]
    internal static int domainCount;

    // The per-process at-exit list (void* rather than delegate*<void>*: Mono cannot compile access to a function pointer field).
    [FixedAddressValueType]
    internal unsafe static void* __onexitbegin_m;

    /// <summary>
    /// End of the per-process list; RunExitList walks back from here to __onexitbegin_m.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* __onexitend_m;

    [FixedAddressValueType]
    internal static uint __exit_list_size;

    [FixedAddressValueType]
    internal static uint __native_dllmain_reason = uint.MaxValue;

    [FixedAddressValueType]
    internal static uint __native_vcclrit_reason = uint.MaxValue;

    /// <summary>
    /// Goes __uninitialized, __initializing, __initialized in InitializeDefaultDomain; its default
    /// is __uninitialized.
    /// </summary>
    [FixedAddressValueType]
    internal static __enative_startup_state __native_startup_state;

    // The C++/CLI module constructor.
    [ModuleInitializer]
    internal unsafe static void InitializeModule()
    {
        // The language-support handle is freed in finally, so it is released even when
        // InitializeNativeModule throws; the ModuleInitializer attribute has the runtime call this
        // before other code in the module runs.
        CrtImplementationDetails.LanguageSupport languageSupport;
        CreateLanguageSupportHandle(&languageSupport);
        try
        {
            InitializeNativeModule(&languageSupport);
        }
        finally
        {
            FreeLanguageSupportHandle(&languageSupport);
        }
    }

    /// <summary>
    /// The steps run in a fixed order and exitRegistered is set last, so it is 1 only if the
    /// process-exit handler was registered without throwing.
    /// </summary>
    internal unsafe static void InitializeLanguageSupport(CrtImplementationDetails.LanguageSupport* e)
    {
        if (NeedsDefaultDomainInitialization())
        {
            InitializeDefaultAppDomain(e);
        }
        _initatexit_app_domain();
        RegisterProcessExitHandler(e);
        exitRegistered = 1;
    }

    // Initializes the default domain: the native globals first, then the per-process at-exit list.
    internal unsafe static void InitializeDefaultDomain()
    {
        // Trace: the first call finds the state __uninitialized, sets __initializing, registers
        // the message and ends at __initialized; if the registration throws, the state stays
        // __initializing and a retry throws InvalidOperationException.
        if (HasNativeGlobals() && !nativeInitialized)
        {
            if (__native_startup_state != __enative_startup_state.__uninitialized)
            {
                throw new InvalidOperationException("The native part of the module is already being initialized.");
            }
            __native_startup_state = __enative_startup_state.__initializing;
            fixed (char* name = "InfoCenterInitialized")
            {
                infoCenterInitializedMessage = RegisterWindowMessageW(name);
            }
            __native_startup_state = __enative_startup_state.__initialized;
            nativeInitialized = true;
            nativeInitializedByModule = true;
        }
        // HasNativeGlobals and HasPerProcessState both return true, so only the flags keep each
        // block to one run.
        if (HasPerProcessState() && !perProcessInitialized)
        {
            _initatexit_m();
            perProcessInitialized = true;
        }
    }

    // The module has per-process managed state: the at-exit list.
    internal static bool HasPerProcessState()
    {
        return true;
    }

    // The module has native globals to initialize: infoCenterInitializedMessage.
    internal static bool HasNativeGlobals()
    {
        return true;
    }

    internal unsafe static void UninitializeDefaultDomain()
    {
        RunExitCleanup(null);
    }

    internal unsafe static void _app_exit_callback()
    {
        // Runs the app-domain list; _exit_callback runs the per-process one the same way.
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
    }

    internal unsafe static void _exit_callback()
    {
        RunExitList(ref __onexitbegin_m, ref __onexitend_m);
    }

    // Calls the functions of an at-exit list, last registered first, frees the list and leaves the list's hold on the lock.
    internal unsafe static void RunExitList(ref void* begin, ref void* end)
    {
        // A null start means the list was never built or has already run, since a run clears both
        // ends.
        if (begin == null)
        {
            return;
        }
        // The stored ends are encoded pointers and are decoded before use.
        void** first = (void**)_decode_pointer(begin);
        void** last = (void**)_decode_pointer(end);
        // Pre-decrementing walks from the slot before end down to first, so entries run last
        // registered first and null slots are skipped: A, B, C run as C, B, A.
        while (--last >= first)
        {
            if (*last != null)
            {
                ((delegate*<void>)*last)();
            }
        }
        // The block is freed only after every entry has run.
        Marshal.FreeHGlobal((IntPtr)first);
        begin = null;
        end = null;
        DecrementLockDepth();
    }

    internal unsafe static void SetOwnerObject(object obj)
    {
        // A normal GCHandle keeps obj alive until FreeOwnerObject frees it; lockHandle holds it as
        // a raw pointer.
        lockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(obj)).ToPointer();
    }

    internal static object GetOwnerObject()
    {
        ValueType ownerValueType = GetOwnerValueType();
        // The boxed handle is unboxed to GCHandle to reach the object; with no owner value, null
        // is returned.
        return ownerValueType == null ? null : ((GCHandle)ownerValueType).Target;
    }

    internal unsafe static void FreeOwnerObject()
    {
        ValueType ownerValueType = GetOwnerValueType();
        if (ownerValueType != null)
        {
            ((GCHandle)ownerValueType).Free();
            lockHandle = null;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEqualIterator(std.bh.const_iterator* e, std.bh.const_iterator* _X)
    {
        // Compares only the first 32-bit word of each iterator; U1 marshals the result as one
        // byte.
        return *(int*)e == *(int*)_X;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEqualCuIterator(std.cu.const_iterator* e, std.cu.const_iterator* _X)
    {
        // Same first-word comparison as IsEqualIterator.
        return *(int*)e == *(int*)_X;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsCurrentDocumentUIType(DocumentUIType type)
    {
        // Compares with the global that the shell's "currentDocumentUIType 2" line sets.
        return currentDocumentUIType == type;
    }

    // (Re)loads the ribbon's XAML definitions; the first load gives the project its ribbon.
    internal unsafe static void LoadRibbonXaml()
    {
        ReloadXamlScope reloadXamlScope;
        try
        {
            // RibbonHolder gets the ribbon only if loadXaml returns; ResetLoadedExternalXaml runs
            // either way.
            RevitRibbonControl.loadXaml(TaskFileSource.Source);
            RibbonHolder.m_ribbon = RevitRibbonControl.RibbonControl;
        }
        finally
        {
            ResetLoadedExternalXaml(&reloadXamlScope);
        }
    }

    internal unsafe static HWND__* CreateFrameHwnd(HWND__* parent, int x, int y, int width, int height)
    {
        // The window is placed at x, y under parent with the given size, and its messages reach
        // HandleWindowMessage through the hook; its handle is returned as an HWND__*.
        System.Windows.Interop.HwndSourceParameters parameters = new System.Windows.Interop.HwndSourceParameters("RevitFrameWindow", width, height);
        parameters.ParentWindow = (IntPtr)parent;
        parameters.PositionX = x;
        parameters.PositionY = y;
        parameters.WindowStyle = 0x50000000;
        System.Windows.Interop.HwndSource hwndSource = new System.Windows.Interop.HwndSource(parameters);
        hwndSource.AddHook(new System.Windows.Interop.HwndSourceHook(HandleWindowMessage));
        return (HWND__*)hwndSource.Handle.ToPointer();
    }

    internal unsafe static void ShowTaskDialog(AdWindowsTaskDialog* e)
    {
        // Shows the TaskDialog stored on the same block by SetTaskDialogTarget, reading the block
        // as a TaskDialogHandle.
        GetTaskDialogTarget((TaskDialogHandle*)e).Show();
    }

    internal static void SetConnectorProperty(string propertyName, string propertyValue)
    {
        CommCtrConnector.SetProperty(propertyName, propertyValue);
    }

    /// <summary>
    /// Fills bytes 4–7 with the parent handle as 32 bits and bytes 8–11 with zero, within
    /// InfoCenterWrapper's 12 bytes; bytes 0–3 are left as they were.
    /// </summary>
    internal unsafe static InfoCenterWrapper* ConstructInfoCenterWrapper(InfoCenterWrapper* e, HWND__* hParent)
    {
        *(int*)((nint)e + 4) = (int)hParent;
        *(int*)((nint)e + 8) = 0;
        return e;
    }

    // The journal host records what the user does in the InfoCenter.
    internal unsafe static InfoCenterJournalHost* ConstructInfoCenterJournalHost(InfoCenterJournalHost* e)
    {
        // The palette manager must already be set on ComponentManager; each construction
        // subscribes the nine handlers again, so constructing twice runs each handler twice per
        // event.
        Autodesk.Internal.InfoCenter.PaletteMgr paletteMgr = Autodesk.Windows.ComponentManager.InfoCenterPaletteManager;
        paletteMgr.ToolbarItemClicked += OnInfoToolbarItemClicked;
        paletteMgr.ItemLaunched += OnInfoCenterItemLaunched;
        paletteMgr.SettingsDialogLaunched += OnSettingsDialogLaunched;
        paletteMgr.HelpClicked += OnHelpClicked;
        paletteMgr.PaletteClosed += OnPaletteClosed;
        paletteMgr.PalettePinStateToggled += OnPalettePinStateToggled;
        paletteMgr.RssCollectionChanged += OnRssCollectionChanged;
        paletteMgr.SearchLocationCollectionChanged += OnSearchLocationCollectionChanged;
        paletteMgr.SearchLocationClicked += OnSearchDropDownClicked;
        return e;
    }

    // The ribbon control wrapper: no auto-hide mode saved yet; the ribbon's items get their tooltip help switched off.
    internal unsafe static ARibbonControlWrapper* ConstructRibbonControlWrapper(ARibbonControlWrapper* e)
    {
        *(int*)((nint)e + 4) = 0;
        // Only items that sit directly in a panel get the PropertyChanged handler; with no ribbon
        // control yet, none is hooked, though byte 4 is still set to 0.
        RevitRibbonControl revitRibbonControl = RevitRibbonControl.RibbonControl;
        if (revitRibbonControl != null)
        {
            foreach (Autodesk.Windows.RibbonTab tab in revitRibbonControl.Tabs)
            {
                foreach (Autodesk.Windows.RibbonPanel panel in tab.Panels)
                {
                    foreach (Autodesk.Windows.RibbonItem item in panel.Items)
                    {
                        item.PropertyChanged += OnRibbonItemPropertyChanged;
                    }
                }
            }
        }
        return e;
    }

    /// <summary>
    /// This constructor and the next two leave the block as it is and return it.
    /// </summary>
    internal unsafe static AppMenuWrapper* ConstructAppMenuWrapper(AppMenuWrapper* e)
    {
        return e;
    }

    internal unsafe static QuickAccessToolbarWrapper* ConstructQuickAccessToolbarWrapper(QuickAccessToolbarWrapper* e)
    {
        return e;
    }

    internal unsafe static JournalUIAutomationWrapper* ConstructJournalUIAutomationWrapper(JournalUIAutomationWrapper* e)
    {
        return e;
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The C# compiler recognizes this attribute by its full name, so declaring it here is enough
    /// for InitializeModule to run as the module initializer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
