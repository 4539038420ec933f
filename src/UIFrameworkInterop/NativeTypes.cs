// The native types that UIFrameworkInterop's functions take and pass on, declared as ACommand.cs and
// AString.cs declare theirs, with the sizes that the code implies.
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

/// <summary>
/// Every struct here is empty, and its StructLayout Size alone gives its size, so sizeof and
/// pointer arithmetic on it step by that many bytes; code reaches the contents only by casts and
/// offsets. This one is 4 bytes, the block Main allocates before InitializeUIFramework.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct DLLAccess_UIFrameworkInteropImpl
{
}
/// <summary>
/// 8 bytes, allocated at that size in CreateRevitObjects.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ApplicationStatusBarWrapper
{
}
/// <summary>
/// 8 bytes; ConstructRibbonControlWrapper writes a 32-bit zero into the last four, at offset 4.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ARibbonControlWrapper
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ARibbonControlBase
{
}
/// <summary>
/// 12 bytes: ConstructInfoCenterWrapper writes the parent handle at offsets 4–7 and zero at 8–11,
/// so its last write ends at the last declared byte.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct InfoCenterWrapper
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct InfoCenterWrapperBase
{
}
/// <summary>
/// One byte, the least a struct can take; ConstructInfoCenterJournalHost writes nothing into it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct InfoCenterJournalHost
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct AppMenuWrapper
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct AppMenuWrapperBase
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct QuickAccessToolbarWrapper
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct QuickAccessToolbarWrapperBase
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct JournalUIAutomationWrapper
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct JournalUIAutomationWrapperBase
{
}
/// <summary>
/// 16 bytes, whose last four, offsets 12–15, CreateRevitObjects sets right after allocating.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ReloadXamlHandler
{
}
/// <summary>
/// One byte; LoadRibbonXaml keeps one on its stack and passes its address to
/// ResetLoadedExternalXaml.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ReloadXamlScope
{
}
/// <summary>
/// 8 bytes; CreateRevitObjects sets the int at offset 4 to 1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct JournalUIState
{
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct DebugJournalUIState
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ShortcutDialogHandler
{
}
/// <summary>
/// 40 bytes, the largest block CreateRevitObjects allocates.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ShortcutsFileIO
{
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ShortcutsHelper
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ShortcutsHelperPointer
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ACommandContext
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ACommandRegistrar
{
}
/// <summary>
/// Module1.ToCRuntimeClass turns a pointer to this 4-byte type into a pointer to the 8-byte
/// CRuntimeClass, which EditModeManager stores at the start of a manager block.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ARuntimeClass
{
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct CRuntimeClass
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct CObject
{
}
/// <summary>
/// Argument builds these with EditModeManager, or passes null for the word "null".
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct EditModeMgr
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct SketchEditMgr
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct MultiSketchElemEditMgr
{
}
/// <summary>
/// Only handled through pointers: the shell passes plain numbers such as 200 cast to HWND__*, and
/// CreateFrameHwnd returns a window handle cast the same way.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct HWND__
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct HINSTANCE__
{
}
/// <summary>
/// 16 bytes, four 32-bit fields; Argument builds one from four numbers, so "0,0,800,600" fills it
/// exactly.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct tagRECT
{
}
/// <summary>
/// 28 bytes, seven 32-bit fields, which "1,2,3,4,5,6,7" in Argument fills exactly.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct tagMSG
{
}
[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct tagWINDOWPOS
{
}
/// <summary>
/// 4 bytes; SetTaskDialogTarget stores a TaskDialog through a pointer of this type, and
/// ShowTaskDialog reads it back the same way.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct TaskDialogHandle
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct DialogHandle
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct DialogHandleBase
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct PaletteManagerHandle
{
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct StringToWchar
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct Singleton
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct LinkedSingleton
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct JournalArchiveBase
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct JournalEntryWrapper
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct JournalData
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct JournalDataClass
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ForeignElemRef
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct DbgWarnSuppressKey
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct MFCMainFrame
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ManageKeyboardShortcuts
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct EnumMDIChildren
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ECData
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct DynamicLabelDlgBar
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct CComboBox
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct CMDIChildWnd
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ManageProductDisciplines
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct KeyboardShortcut
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct UIShortcut
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct KeyboardShortcutEntryMap
{
}
/// <summary>
/// ShowTaskDialog takes this type but reads its block as a TaskDialogHandle.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct AdWindowsTaskDialog
{
}
/// <summary>
/// 4 bytes, the same block serving as GcHandleBox and TaskDialogHandle in CreateRevitObjects.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct AdWindowsTaskDialogAutoResolve
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ATaskDialogObserver
{
}
/// <summary>
/// 8 bytes; Argument builds one from two numbers such as "1,2".
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct _EXCEPTION_POINTERS
{
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ACommandHandler
{
    /// <summary>
    /// One member, Visible, equal to 1; zero has no name.
    /// </summary>
    internal enum Ws
    {
        Visible = 1
    }
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal struct ApplicationStatusBarWrapperBase
{
    /// <summary>
    /// Three bytes, which Show prints as enabled, visible and checked, one byte each, from the
    /// block CreateRevitObjects allocates at exactly 3 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 3)]
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct ControlState
    {
    }
}
/// <summary>
/// ATL, std, crs, DebugModes, DebugModeTable and CrtImplementationDetails are static classes that
/// hold only nested types, so code names those types through them, as in std.bh.const_iterator.
/// </summary>
internal static class ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct CStringT
    {
    }
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct CSimpleStringT
    {
    }
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct IAtlStringMgr
    {
    }
}
internal static class std
{
    internal static class ct
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)]
        [NativeCppClass]
        [DebugInfoInPDB]
        [MiscellaneousBits(64)]
        internal struct iterator
        {
        }
    }
    internal static class bh
    {
        /// <summary>
        /// 4 bytes, so IsEqualIterator's single int comparison covers all of it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 4)]
        [NativeCppClass]
        [DebugInfoInPDB]
        [MiscellaneousBits(64)]
        internal struct const_iterator
        {
        }
    }
    internal static class cu
    {
        /// <summary>
        /// 8 bytes; IsEqualCuIterator takes the 4-byte const_iterator below, not this type.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        [NativeCppClass]
        [DebugInfoInPDB]
        [MiscellaneousBits(64)]
        internal struct iterator
        {
        }
        /// <summary>
        /// 4 bytes, so IsEqualCuIterator's int comparison covers all of it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 4)]
        [NativeCppClass]
        [DebugInfoInPDB]
        [MiscellaneousBits(64)]
        internal struct const_iterator
        {
        }
    }
}
internal static class crs
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct cs
    {
    }
}
internal static class DebugModes
{
    /// <summary>
    /// Shares its name with DebugModeTable.DebugMode, an enum; the outer class tells the two apart.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct DebugMode
    {
    }
}
internal static class DebugModeTable
{
    /// <summary>
    /// No named members, so a value can only be given as a number, which Argument's Enum.Parse
    /// accepts.
    /// </summary>
    internal enum DebugMode
    {
    }
}
internal static class CrtImplementationDetails
{
    internal static class Progress
    {
        internal enum State
        {
        }
    }
    /// <summary>
    /// 4 bytes; InitializeModule keeps one on its stack and passes its address to the create,
    /// initialize and free calls.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    internal struct LanguageSupport
    {
    }
    internal class ThisModule
    {
    }
    // The exception that tells that the module failed to load.
    internal class ModuleLoadException : System.Exception
    {
        /// <summary>
        /// Passes the message and inner exception to Exception unchanged.
        /// </summary>
        public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
/// <summary>
/// No named members, so "currentDocumentUIType 2" in the shell stores value 2, while a name such as
/// Foo throws ArgumentException and prints a bad-argument line.
/// </summary>
internal enum DocumentUIType
{
}
/// <summary>
/// Like DocumentUIType, these enums have no named members, so only numeric values can be parsed,
/// and Show prints such a value as its number.
/// </summary>
internal enum JournalErrorSeverity
{
}
internal enum InvolvementStringAttributes
{
}
internal enum InvolvementIntAttributes
{
}
internal enum DbgWarnSeverity
{
}
internal enum ShortcutType
{
}
internal enum SequenceItemType
{
}
internal enum OpenMode
{
}
internal enum AssistanceLevel
{
}
internal enum JournalCommentOutput
{
}
/// <summary>
/// Values 0, 1 and 2 in declaration order; the field's default 0 is __uninitialized, the only state
/// in which InitializeDefaultDomain starts native setup.
/// </summary>
internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}
