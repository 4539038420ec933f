/*
 * Connects a native host application to a managed WPF ribbon, status bar, application menu, Quick
 * Access Toolbar and InfoCenter. Imports from the RevitNative library give managed code access to
 * native strings, journal data, command registration and window calls. The static functions that
 * take a native wrapper pointer as their first argument are entry points the native side calls;
 * most convert native strings to managed strings and forward to static UI services. Native
 * structures keep managed objects alive through GCHandles stored as 32-bit integers in their first
 * slot or at offset 4, and each free function releases the handle and zeroes that slot. The last
 * part tracks module load and unload: a domain count, one-shot exit handlers, native startup
 * flags, and a counted owner object that guards the exit-callback lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Autodesk.Windows;
using System.Windows;
using UIFramework;
using UIFrameworkServices;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using UIFrameworkInterop;

internal partial class Module1
{
    /// <summary>
    /// Set to 1 by OnProcessExitEvent through Interlocked.Exchange, so its exit work runs at most
    /// once even though the handler is attached to two events. ResetExitGuard puts it back to 0.
    /// FixedAddressValueType keeps this static at one fixed address for its whole lifetime.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitGuard;

    /// <summary>
    /// This field and the progressStateH, progressStateM and progressStateP fields are each set
    /// back to state 0 by their own Reset method further down.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State progressStateC;

    /// <summary>
    /// Cleared by ResetStartupFlag.
    /// </summary>
    [FixedAddressValueType]
    internal static bool startupFlag;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State progressStateH;

    /// <summary>
    /// OnProcessExitEvent does nothing while this is 0, so exit work only runs once this has been
    /// set to a nonzero value. ResetExitRegistered clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitRegistered;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State progressStateM;

    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State progressStateP;

    /// <summary>
    /// Set to 32 by _initatexit_app_domain together with a 128-byte block, which gives 4 bytes for
    /// each of the 32 slots.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Holds the pointer returned by _encode_pointer, not the raw block address;
    /// _initatexit_app_domain sets begin and end to the same value.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* __onexitbegin_app_domain;

    [FixedAddressValueType]
    internal unsafe static void* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value for the owner object that EnsureOwnerObject creates and the lock helpers
    /// use; EnsureOwnerObject sets it to null before a new owner is stored.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* lockHandle;

    /// <summary>
    /// Counts EnsureOwnerObject calls that have not yet been matched by DecrementLockDepth; the
    /// owner object is freed when the count drops back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockDepth;

    #region DLLAccess
    /// <summary>
    /// Every import in this region binds to an export of RevitNative. ThisCall entries take the
    /// native object pointer as p0, bool results and arguments are marshaled as one byte (U1), and
    /// SuppressUnmanagedCodeSecurity skips the security stack walk on each call. The Create
    /// functions use this allocator with sizes of 4, 8 or 12 bytes.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void* AllocateMemory(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReleaseSingletonPointer(Singleton** p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void FreeRawMemory(void* p0);

    /// <summary>
    /// Releases memory from AllocateMemory when a Create function's construction step fails; see
    /// CreateInfoCenterWrapper for that pattern.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void @delete(void* p0);

    /// <summary>
    /// ThisCall: the JournalArchiveBase pointer travels as the implicit object argument, so a null
    /// p0 reaches native code unchanged.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int GetArchiveCount(JournalArchiveBase* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern JournalArchiveBase* GetArchiveFromEntry(JournalEntryWrapper* p0);

    /// <summary>
    /// The one-byte U1 return is turned into a managed bool, so any nonzero byte reads as true.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsEntryValid(JournalEntryWrapper* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern JournalEntryWrapper* SetEntryName(JournalEntryWrapper* p0, AString* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern JournalEntryWrapper* SetEntryValue(JournalEntryWrapper* p0, int* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern JournalData* GetJournalDataCopy(JournalData* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void* AllocateBuffer(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void FreeBuffer(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void AppendJournalEntry(JournalData* p0, JournalEntryWrapper* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ResetJournalDataClass(JournalDataClass* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ACommand* InitializeCommand(ACommand* p0, CoreId* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void RegisterCommandHandler(ACommandRegistrar* p0, ARuntimeClass* p1, ACommand* p2, ACommandHandler* p3);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReportJournalError(AString* p0, JournalErrorSeverity p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool HasJournalFlag(JournalData* p0, uint p1);

    /// <summary>
    /// Cdecl with no arguments, unlike the ThisCall members around it that need an object pointer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool dbgAssent();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* AppendString(AString* p0, AString* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* AppendByte(AString* p0, sbyte p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsStringEmpty(AString* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int CompareStringChars(AString* p0, char* p1);

    /// <summary>
    /// The returned buffer is read by new string(char*), which copies characters up to the first
    /// NUL. Status bar, dialog bar and ribbon lookups use this accessor; the menu, journal and
    /// UI-state paths use GetStringBuffer instead.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern char* GetStringChars(AString* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int FindCharInString(AString* p0, char* p1);

    /// <summary>
    /// One of three AssignString overloads; this one takes a narrow sbyte buffer, and the others
    /// take an AString or a wide char buffer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* AssignString(AString* p0, sbyte* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern char* GetStringBuffer(AString* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int GetStringLength(AString* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* SubstringFrom(AString* p0, AString* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* SubstringBefore(AString* p0, AString* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* AssignString(AString* p0, AString* p1);

    /// <summary>
    /// The search character is marshaled as U2, a 16-bit UTF-16 unit, and p2 is passed as a plain
    /// int.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int FindCharIndex(AString* p0, [MarshalAs(UnmanagedType.U2)] char p1, int p2);

    /// <summary>
    /// The three trailing flags are each marshaled as a single byte, which matches the U1
    /// convention used across this region.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void SetStringAttributes(JournalEntryWrapper* p0, InvolvementStringAttributes p1, AString* p2, [MarshalAs(UnmanagedType.U1)] bool p3, [MarshalAs(UnmanagedType.U1)] bool p4, [MarshalAs(UnmanagedType.U1)] bool p5);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void SetIntAttributes(JournalEntryWrapper* p0, InvolvementIntAttributes p1, int p2, [MarshalAs(UnmanagedType.U1)] bool p3, [MarshalAs(UnmanagedType.U1)] bool p4);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* AssignString(AString* p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* InitializeString(AString* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReleaseJournalData(JournalData* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReleaseCommandHandler(ACommandHandler* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ACommandHandler* CloneCommandHandler(ACommandHandler* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ClearString(AString* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ForeignElemRef* CopyForeignElemRef(ForeignElemRef* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool MatchCharRange(char* p0, char* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int CompareCharRange(char* p0, char* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern DbgWarnSuppressKey* getDbgWarnDontSuppress();

    /// <summary>
    /// The DbgWarnSuppressKey in p6 is passed by value, while the strings go by pointer.
    /// getDbgWarnDontSuppress returns a pointer to such a key.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void dbgWarn(int p0, AString* p1, AString* p2, AString* p3, AString* p4, DbgWarnSeverity p5, DbgWarnSuppressKey p6, int p7, [MarshalAs(UnmanagedType.U1)] bool p8, AString* p9);

    /// <summary>
    /// The window calls here (SetWindowPos, InvalidateRect, GetWindowRect, PostMessageW,
    /// SendMessageW) use StdCall rather than Cdecl or ThisCall.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int SetWindowPos(HWND__* p0, HWND__* p1, int p2, int p3, int p4, int p5, uint p6);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int InvalidateRect(HWND__* p0, tagRECT* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int GetWindowRect(HWND__* p0, tagRECT* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public static extern int GetPendingStatus();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* ConcatStrings(AString* p0, AString* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReleaseStatusBarWrapper(ApplicationStatusBarWrapperBase* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ApplicationStatusBarWrapperBase* CloneStatusBarWrapper(ApplicationStatusBarWrapperBase* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReleaseAppMenuWrapper(AppMenuWrapperBase* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AppMenuWrapperBase* CloneAppMenuWrapper(AppMenuWrapperBase* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern MFCMainFrame* revitGetMainFrm();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReleaseRibbonControl(ARibbonControlBase* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ARibbonControlBase* CloneRibbonControl(ARibbonControlBase* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int CompareAtlString(ATL.CStringT* p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern char* GetAtlStringChars(ATL.CSimpleStringT* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReleaseAtlString(ATL.CStringT* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ATL.CSimpleStringT* InitAtlStringMgr(ATL.CSimpleStringT* p0, ATL.IAtlStringMgr* p1);

    /// <summary>
    /// StdCall and no arguments; the returned manager pointer is the kind InitAtlStringMgr takes as
    /// its second argument.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ATL.IAtlStringMgr* AfxGetStringManager();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReleaseAtlStringMgr(ATL.CSimpleStringT* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ATL.CStringT* AssignAtlString(ATL.CStringT* p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ATL.CStringT* AppendAtlString(ATL.CStringT* p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern InfoCenterWrapperBase* CloneInfoCenterWrapper(InfoCenterWrapperBase* p0);

    /// <summary>
    /// InitializeInfoCenter uses this to post the registered message to the host window whose
    /// handle is stored in the InfoCenter wrapper.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int PostMessageW(HWND__* p0, uint p1, uint p2, int p3);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReleaseInfoCenterWrapper(InfoCenterWrapperBase* p0);

    /// <summary>
    /// Takes a NUL-terminated UTF-16 name and returns a message id as uint.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern uint RegisterWindowMessageW(char* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReleaseJournalUIAutomation(JournalUIAutomationWrapperBase* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern JournalUIAutomationWrapperBase* CloneJournalUIAutomation(JournalUIAutomationWrapperBase* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsShortcutManagerActive(ManageKeyboardShortcuts* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ManageKeyboardShortcuts* CreateShortcutManager();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReleaseQuickAccessToolbar(QuickAccessToolbarWrapperBase* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern QuickAccessToolbarWrapperBase* CloneQuickAccessToolbar(QuickAccessToolbarWrapperBase* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern EnumMDIChildren* CloneMDIChildEnumerator(EnumMDIChildren* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* GetEcDataString(ECData* p0, AString* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* SetEcDataString(ECData* p0, AString* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern CoreId* GetEcDataId(ECData* p0, CoreId* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsMultiSketchEditActive(MultiSketchElemEditMgr* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsSketchEditActive(SketchEditMgr* p0);

    /// <summary>
    /// The runtime class returned here is converted by ToCRuntimeClass and then checked with
    /// IsKindOfClass in IsEditModeActive.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ARuntimeClass* GetSketchEditRuntimeClass();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ARuntimeClass* GetMultiSketchRuntimeClass();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern CRuntimeClass* ToCRuntimeClass(ARuntimeClass* p0);

    /// <summary>
    /// Returns an int; IsEditModeActive treats any nonzero value as "is of this class".
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int IsKindOfClass(CObject* p0, CRuntimeClass* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void SetDynamicLabelText(DynamicLabelDlgBar* p0, AString* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern DynamicLabelDlgBar* CreateDynamicLabelDlgBar();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void InsertComboItem(CComboBox* p0, int p1, ATL.CStringT* p2);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* revitGetChildFrmTitle(AString* p0, CMDIChildWnd* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool MatchResourceString(AString* p0, ResourceId* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern CMDIChildWnd* NextMDIChild(EnumMDIChildren* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern CMDIChildWnd* revitGetActiveChildFrm();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsDisciplineEnabled(ManageProductDisciplines* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsDisciplineVisible(ManageProductDisciplines* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* AppendCharString(AString* p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* LoadResourceString(AString* p0, ResourceId* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool HasDisciplineChanges(ManageProductDisciplines* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsDisciplineDirty(ManageProductDisciplines* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsDisciplineLocked(ManageProductDisciplines* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void* LoadImageW(HINSTANCE__* p0, char* p1, uint p2, int p3, int p4, uint p5);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern HINSTANCE__* GetModuleHandleW(char* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public static extern AssistanceLevel getAssistanceLevelOption();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReleaseResourceId(ResourceId* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int SendMessageW(HWND__* p0, uint p1, uint p2, int p3);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern ATL.CStringT* TrimAtlString(ATL.CStringT* p0);

    /// <summary>
    /// StdCall with a raw pointer in and a raw pointer out.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void* LocalFree(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void WriteJournalComment(AString* p0, [MarshalAs(UnmanagedType.U1)] bool p1, [MarshalAs(UnmanagedType.U1)] bool p2, JournalCommentOutput p3);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool IsJournalCommentEnabled();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern std.ct.iterator* BeginCsIterator(crs.cs* p0, std.ct.iterator* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern std.ct.iterator* FindCsIterator(crs.cs* p0, std.ct.iterator* p1, CoreId* p2);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static extern bool IsDebugModeSet(DebugModes.DebugMode* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* GetShortcutKeyText(KeyboardShortcut* p0, AString* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern int GetShortcutKeyCount(KeyboardShortcut* p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void WriteShortcutEntry(ShortcutsFileIO* p0, KeyboardShortcut* p1, CoreId* p2, uint p3);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void WriteSequenceItem(ShortcutsFileIO* p0, SequenceItemType p1, KeyboardShortcut* p2, [MarshalAs(UnmanagedType.U1)] bool p3);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern UIShortcut* InitUIShortcut(UIShortcut* p0, ShortcutType p1, AString* p2, int p3, AString* p4, CoreId* p5);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern KeyboardShortcut* ReadShortcutEntry(ShortcutsFileIO* p0, AString* p1, CoreId* p2, uint* p3);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void AddShortcutMapping(KeyboardShortcutEntryMap* p0, CoreId* p1, ShortcutType p2, AString* p3);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern bool IsDebugModeTableEntry(DebugModeTable.DebugMode p0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void RemoveShortcutMapping(KeyboardShortcutEntryMap* p0, CoreId* p1, ShortcutType p2, AString* p3);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* AppendCharPointer(AString* p0, char* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern void ReadShortcutFile(ShortcutsFileIO* p0, AString* p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern AString* OpenStringFile(AString* p0, OpenMode p1);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.ThisCall, CharSet = CharSet.Unicode, ExactSpelling = false, PreserveSig = true, SetLastError = true)]
    public unsafe static extern CoreId* FindShortcutByCommand(ManageKeyboardShortcuts* p0, CoreId* p1, AString* p2);

    /// <summary>
    /// MethodImplOptions.Unmanaged marks the target as native code; no marshaling attributes beyond
    /// SetLastError are given.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public unsafe static extern void* _getFiberPtrId();

    /// <summary>
    /// The exit code goes to native code unchanged as an int.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void _amsg_exit(int exitValue);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern void __security_init_cookie();

    /// <summary>
    /// The argument is a duration in milliseconds.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
    public static extern void Sleep(uint dwMilliseconds);

    /// <summary>
    /// Never returns normally: it always throws ModuleLoadException carrying the message and the
    /// inner exception. InitializeNativeModule uses it as its final step after a failed load.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    public static void ReportExceptionMessage(string message, Exception innerException)
    {
        throw new CrtImplementationDetails.ModuleLoadException(message, innerException);
    }

    /// <summary>
    /// No CharSet is given, so the managed string uses DllImport's default ANSI marshaling, unlike
    /// the Unicode imports above.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void ReportMessage(string message);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void ClearErrorState();

    /// <summary>
    /// Always throws. The result is an AggregateException holding exceptionObject alone when
    /// innerException is null, and both exceptions otherwise. HandleInitFailure uses it to report a
    /// cleanup failure together with the original load failure.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    public static void ChainExceptions(Exception exceptionObject, Exception innerException)
    {
        List<Exception> exceptions = new List<Exception>();
        exceptions.Add(exceptionObject);
        if (innerException != null)
        {
            exceptions.Add(innerException);
        }
        throw new AggregateException(exceptions);
    }

    /// <summary>
    /// The same delegate is attached to both ProcessExit and DomainUnload, so it can run twice.
    /// OnProcessExitEvent uses exitGuard to make the second run do nothing.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    public static void RegisterUnloadHandler(EventHandler value)
    {
        AppDomain.CurrentDomain.ProcessExit += value;
        AppDomain.CurrentDomain.DomainUnload += value;
    }

    /// <summary>
    /// RunExitCleanup calls this only when nativeInitializedByModule is set.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void _cexit();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public static extern void terminate();

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* _ExceptionPointers);

    /// <summary>
    /// This call and _decode_pointer are a pair; the atexit setup functions below store only
    /// encoded pointers.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern void* _encode_pointer(void* arg0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern void* _decode_pointer(void* arg0);

    [SuppressUnmanagedCodeSecurity]
    [PreserveSig]
    [DllImport("RevitNative", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
    public unsafe static extern void* _encoded_null();
    #endregion

    internal unsafe static void DisposeSingleton(Singleton* e)
    {
    }

    internal unsafe static void ReleaseSingleton(Singleton* e)
    {
    }

    internal unsafe static void ReleaseLinkedSingleton(LinkedSingleton* e)
    {
    }

    /// <summary>
    /// The GCHandle value sits at offset 4 of the structure. After Free the slot is set to 0, so
    /// the structure no longer keeps a value for a released handle.
    /// </summary>
    internal unsafe static void FreeStringHandle(StringToWchar* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)((nint)e + 4));
        handle.Free();
        *(int*)((nint)e + 4) = 0;
    }

    /// <summary>
    /// Reads the 32-bit state value at offset 4. States 0 and 1 count as active and every other
    /// value does not; for example, a state of 2 gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsJournalUIStateActive(JournalUIState* e)
    {
        bool result;
        switch (*(int*)((nint)e + 4))
        {
            default:
                result = false;
                break;
            case 0:
            case 1:
                result = true;
                break;
        }
        return result;
    }

    /// <summary>
    /// Always reports Visible, whatever the handler's state.
    /// </summary>
    internal unsafe static ACommandHandler.Ws GetDebugJournalWsFlags(DebugJournalUIState* e)
    {
        return ACommandHandler.Ws.Visible;
    }

    /// <summary>
    /// Always allows the command; the context argument is never read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CanRunDebugJournalCommand(DebugJournalUIState* e, ACommandContext* context)
    {
        return true;
    }

    /// <summary>
    /// Releases the handler through the base ACommandHandler release export.
    /// </summary>
    internal unsafe static void ReleaseDebugJournalHandler(DebugJournalUIState* e)
    {
        ReleaseCommandHandler((ACommandHandler*)e);
    }

    /// <summary>
    /// Clears the LoadedExternalXaml flag through the pointer-free static on CommonUtility.
    /// </summary>
    internal unsafe static void ResetLoadedExternalXaml(ReloadXamlScope* e)
    {
        CommonUtility.LoadedExternalXaml = false;
    }

    internal unsafe static ACommandHandler.Ws GetReloadXamlWs(ReloadXamlHandler* e)
    {
        return ACommandHandler.Ws.Visible;
    }

    /// <summary>
    /// Reads the command id from offset 12 of the handler. Only the two ids tested below depend on
    /// the XAML directories; every other id can run.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CanReloadXaml(ReloadXamlHandler* e, ACommandContext* context)
    {
        uint commandId = (uint)(*(int*)((nint)e + 12));
        if (commandId != 49829 && commandId != 49788)
        {
            return true;
        }
        // For those two ids the command is disabled when the external directory compares equal to
        // the default one. For example, if both are the same path, CompareTo returns 0 and the
        // result is false; any difference enables it.
        if (GetExternalXamlDirectory().CompareTo(GetDefaultExternalXamlDirectory()) == 0)
        {
            return false;
        }
        return true;
    }

    internal unsafe static void ReleaseReloadXamlHandler(ReloadXamlHandler* e)
    {
        ReleaseCommandHandler((ACommandHandler*)e);
    }

    /// <summary>
    /// Shows the dialog by treating the auto-resolve dialog as its base AdWindowsTaskDialog.
    /// </summary>
    internal unsafe static void ShowAutoResolveTaskDialog(AdWindowsTaskDialogAutoResolve* e)
    {
        ShowTaskDialog((AdWindowsTaskDialog*)e);
    }

    /// <summary>
    /// The GCHandle value is the first 32-bit field. The slot is zeroed after Free.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeTaskDialogHandle(TaskDialogHandle* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        handle.Free();
        *(int*)e = 0;
    }

    /// <summary>
    /// Reuses the handle already stored in the first field and only replaces its Target. It returns
    /// the same pointer so that calls can be chained.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static TaskDialogHandle* SetTaskDialogTarget(TaskDialogHandle* e, Autodesk.Windows.TaskDialog dialog)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        handle.Target = dialog;
        return e;
    }

    /// <summary>
    /// A null target gives null; a target of another type makes the cast throw
    /// InvalidCastException.
    /// </summary>
    internal unsafe static Autodesk.Windows.TaskDialog GetTaskDialogTarget(TaskDialogHandle* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        return (Autodesk.Windows.TaskDialog)handle.Target;
    }

    /// <summary>
    /// Same release pattern as FreeTaskDialogHandle: read the handle from the first field, free it,
    /// then zero the field.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeDialogHandle(DialogHandle* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        handle.Free();
        *(int*)e = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeDialogHandleBase(DialogHandleBase* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        handle.Free();
        *(int*)e = 0;
    }

    /// <summary>
    /// Defined as the negation of IsEqualIterator on the same pair, so the two always give opposite
    /// answers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotEqualIterator(std.bh.const_iterator* e, std.bh.const_iterator* _X)
    {
        return !IsEqualIterator(e, _X);
    }

    /// <summary>
    /// Creates a WPF HwndSource named "StatusBar" whose window is a child of the native status bar
    /// window. A GCHandle to it is stored at offset 4 of the wrapper. That handle keeps the
    /// HwndSource alive until ReleaseStatusBarWrapperHandle frees it, and GetStatusBarHandle reads
    /// it back.
    /// </summary>
    internal unsafe static void InitStatusBarWindow(ApplicationStatusBarWrapper* e, HWND__* hWndApplicationStatusBar)
    {
        System.Windows.Interop.HwndSourceParameters parameters = new System.Windows.Interop.HwndSourceParameters("StatusBar");
        parameters.ParentWindow = (IntPtr)hWndApplicationStatusBar;
        // The style value is passed to the created window unchanged.
        parameters.WindowStyle = 0x50000000;
        *(int*)((nint)e + 4) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(new System.Windows.Interop.HwndSource(parameters)));
    }

    /// <summary>
    /// Copies the native operation text into a managed string and forwards the range, position,
    /// step and delay values unchanged. The scope pointer is passed on as an IntPtr.
    /// </summary>
    internal unsafe static void BeginStatusBarProgress(ApplicationStatusBarWrapper* e, AString* curOperation, [MarshalAs(UnmanagedType.U1)] bool hasCancel, double lowerRange, double upperRange, double currPosition, double stepValue, double delay, void* scopeInstancePtr)
    {
        RevitApplicationFrameStatusBar.BeginProgressIndicator(new string(GetStringChars(curOperation)), hasCancel, lowerRange, upperRange, currPosition, stepValue, delay, (IntPtr)scopeInstancePtr);
    }

    /// <summary>
    /// This function and the other status bar functions through SetStatusBarPrompt never read the
    /// wrapper pointer; they all act on the static RevitApplicationFrameStatusBar, so every wrapper
    /// instance shares one progress state.
    /// </summary>
    internal unsafe static void RemoveStatusBarProgress(ApplicationStatusBarWrapper* e)
    {
        RevitApplicationFrameStatusBar.RemoveProgressIndicator();
    }

    internal unsafe static void SetStatusBarRange(ApplicationStatusBarWrapper* e, double lower, double upper)
    {
        RevitApplicationFrameStatusBar.SetRange(lower, upper);
    }

    /// <summary>
    /// Turns the managed IntPtr scope back into a raw pointer for the native caller.
    /// </summary>
    internal unsafe static void* GetStatusBarProgressScope(ApplicationStatusBarWrapper* e)
    {
        return (void*)RevitApplicationFrameStatusBar.GetCurrentPIScope();
    }

    internal unsafe static void IncrementStatusBarProgress(ApplicationStatusBarWrapper* e, double position)
    {
        RevitApplicationFrameStatusBar.IncrementProgressIndicator(position);
    }

    internal unsafe static double GetStatusBarStep(ApplicationStatusBarWrapper* e)
    {
        return RevitApplicationFrameStatusBar.GetStep();
    }

    internal unsafe static void SetStatusBarStep(ApplicationStatusBarWrapper* e, double step)
    {
        RevitApplicationFrameStatusBar.SetStep(step);
    }

    internal unsafe static void StepStatusBar(ApplicationStatusBarWrapper* e)
    {
        RevitApplicationFrameStatusBar.StepIt();
    }

    internal unsafe static void SetStatusBarPosition(ApplicationStatusBarWrapper* e, double position)
    {
        RevitApplicationFrameStatusBar.SetPosition(position);
    }

    internal unsafe static void OffsetStatusBarPosition(ApplicationStatusBarWrapper* e, double position)
    {
        RevitApplicationFrameStatusBar.OffsetPosition(position);
    }

    internal unsafe static double GetStatusBarPosition(ApplicationStatusBarWrapper* e)
    {
        return RevitApplicationFrameStatusBar.GetPosition();
    }

    /// <summary>
    /// The managed cancel flag is returned as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsStatusBarCancelled(ApplicationStatusBarWrapper* e)
    {
        return RevitApplicationFrameStatusBar.UserCancelled();
    }

    internal unsafe static void SetStatusBarCanceled(ApplicationStatusBarWrapper* e, [MarshalAs(UnmanagedType.U1)] bool useCanceled)
    {
        RevitApplicationFrameStatusBar.SetUserCanceled(useCanceled);
    }

    internal unsafe static double GetStatusBarDelay(ApplicationStatusBarWrapper* e)
    {
        return RevitApplicationFrameStatusBar.GetDelay();
    }

    internal unsafe static void SetStatusBarDelay(ApplicationStatusBarWrapper* e, double delay)
    {
        RevitApplicationFrameStatusBar.SetDelay(delay);
    }

    /// <summary>
    /// Sets the status bar text through SetText; SetStatusBarPrompt below uses SetMessageText
    /// instead.
    /// </summary>
    internal unsafe static void SetStatusBarText(ApplicationStatusBarWrapper* e, AString* barMessage)
    {
        RevitApplicationFrameStatusBar.SetText(new string(GetStringChars(barMessage)));
    }

    /// <summary>
    /// Returns null while no standard status bar tray exists, and in that case the stored handle is
    /// not read. Otherwise the handle at offset 4, created by InitStatusBarWindow, must still be
    /// valid.
    /// </summary>
    internal unsafe static HWND__* GetStatusBarHandle(ApplicationStatusBarWrapper* e)
    {
        if (null == RevitApplicationFrameStatusBar.mStandardStatusBarTray)
        {
            return null;
        }
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)((nint)e + 4));
        // The tray is applied as the HwndSource's root visual on every call, not once, before its
        // window handle is returned.
        Autodesk.Windows.ToolBars.StatusBarTraySource.ApplyRootVisual((System.Windows.Interop.HwndSource)handle.Target, RevitApplicationFrameStatusBar.mStandardStatusBarTray);
        return (HWND__*)((System.Windows.Interop.HwndSource)handle.Target).Handle.ToPointer();
    }

    /// <summary>
    /// Must be called after InitStatusBarWindow and only once per wrapper.
    /// </summary>
    internal unsafe static void ReleaseStatusBarWrapperHandle(ApplicationStatusBarWrapper* e)
    {
        // The HwndSource is disposed while the handle still resolves to it. It cannot be read
        // after Free, which is why Dispose comes first and zeroing the slot comes last.
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)((nint)e + 4));
        ((System.Windows.Interop.HwndSource)handle.Target).Dispose();
        handle.Free();
        *(int*)((nint)e + 4) = 0;
    }

    /// <summary>
    /// Both ids are converted to managed strings before the call.
    /// </summary>
    internal unsafe static void HideDialogBarControl(ApplicationStatusBarWrapper* e, AString* strDialogId, AString* strControlId)
    {
        string id = new string(GetStringChars(strDialogId));
        string controlId = new string(GetStringChars(strControlId));
        // The dialog bar is resized only when the control was actually hidden. The resize receives
        // a one-element list holding just this dialog id.
        if (DialogBarService.hidePromotedControl(id, controlId))
        {
            List<string> list = new List<string>();
            list.Add(id);
            DialogBarService.resizeDBar(list);
        }
    }

    /// <summary>
    /// Passes the result of simulateCommandOnBar straight back to the native caller.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SimulateDialogBarCommand(ApplicationStatusBarWrapper* e, AString* strDialogId, AString* strControlId)
    {
        string id = new string(GetStringChars(strDialogId));
        string controlId = new string(GetStringChars(strControlId));
        return DialogBarService.simulateCommandOnBar(id, controlId);
    }

    /// <summary>
    /// Fills a three-byte state: byte 0 is enabled, byte 1 is visible and byte 2 is checked. All
    /// three are zeroed first, so when canExecute returns no value, enabled and visible stay false.
    /// The same state pointer is returned to the caller.
    /// </summary>
    internal unsafe static ApplicationStatusBarWrapperBase.ControlState* GetDialogBarControlState(ApplicationStatusBarWrapper* e, ApplicationStatusBarWrapperBase.ControlState* state, AString* strDialogId, AString* strControlId)
    {
        *(sbyte*)state = 0;
        *(sbyte*)((nint)state + 1) = 0;
        *(sbyte*)((nint)state + 2) = 0;
        string id = new string(GetStringChars(strDialogId));
        string controlId = new string(GetStringChars(strControlId));
        // A null result leaves bytes 0 and 1 at zero; the checked byte is always taken from
        // isChecked.
        UIFrameworkServices.CanExecuteReturn? canExecuteReturn = DialogBarService.canExecute(id, controlId);
        if (canExecuteReturn.HasValue)
        {
            *(bool*)state = canExecuteReturn.Value.Enabled;
            *(bool*)((nint)state + 1) = canExecuteReturn.Value.Visible;
        }
        *(bool*)((nint)state + 2) = DialogBarService.isChecked(id, controlId);
        return state;
    }

    /// <summary>
    /// Uses SetMessageText, unlike SetStatusBarText above, which uses SetText.
    /// </summary>
    internal unsafe static void SetStatusBarPrompt(ApplicationStatusBarWrapper* e, AString* prompt)
    {
        RevitApplicationFrameStatusBar.SetMessageText(new string(GetStringChars(prompt)));
    }

    /// <summary>
    /// The application menu functions ignore the wrapper and forward to the static
    /// RevitApplicationMenu.
    /// </summary>
    internal unsafe static void InitializeAppMenu(AppMenuWrapper* e)
    {
        RevitApplicationMenu.Initialize();
    }

    internal unsafe static void ShowAppMenu(AppMenuWrapper* e)
    {
        RevitApplicationMenu.Show();
    }

    internal unsafe static void HideAppMenu(AppMenuWrapper* e)
    {
        RevitApplicationMenu.Hide();
    }

    internal unsafe static int GetRecentDocCount(AppMenuWrapper* e)
    {
        return RevitApplicationMenu.NumRecentDocs();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRecentDocPinned(AppMenuWrapper* e, AString* strDocName)
    {
        // Converts the document name with GetStringBuffer rather than GetStringChars.
        return RevitApplicationMenu.IsDocPinned(new string(GetStringBuffer(strDocName)));
    }

    /// <summary>
    /// Unpacks the native message by byte offset: the window handle at 0, the value at 4 passed as
    /// ProcessKey's first argument, then wParam at 8 and lParam at 12. These offsets assume 32-bit
    /// fields.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ProcessRibbonKey(ARibbonControlWrapper* e, tagMSG* pMsg)
    {
        IntPtr lParam = (IntPtr)(*(int*)((nint)pMsg + 12));
        IntPtr wParam = (IntPtr)(*(int*)((nint)pMsg + 8));
        IntPtr hwnd = (IntPtr)(*(int*)pMsg);
        // Returns the result of ComponentManager.ProcessKey unchanged.
        return ComponentManager.ProcessKey((uint)(*(int*)((nint)pMsg + 4)), wParam, lParam, hwnd);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreRibbonKeyTipsVisible(ARibbonControlWrapper* e)
    {
        return ComponentManager.AreKeyTipsVisible;
    }

    /// <summary>
    /// This function and the two that follow convert the document name and notify DocSwitchManager
    /// of close, activate and deactivate events.
    /// </summary>
    internal unsafe static void OnDocumentClosed(ARibbonControlWrapper* e, AString* strDocName)
    {
        DocSwitchManager.onCloseDoc(new string(GetStringBuffer(strDocName)));
    }

    internal unsafe static void OnDocumentActivated(ARibbonControlWrapper* e, AString* strDocName)
    {
        DocSwitchManager.onActivateDoc(new string(GetStringBuffer(strDocName)));
    }

    internal unsafe static void OnDocumentDeactivated(ARibbonControlWrapper* e, AString* strDocName)
    {
        DocSwitchManager.onDeactiveDoc(new string(GetStringBuffer(strDocName)));
    }

    /// <summary>
    /// Does nothing when no ribbon control exists.
    /// </summary>
    internal unsafe static void OnRibbonWindowPosChanged(ARibbonControlWrapper* e, tagWINDOWPOS* lpwndpos)
    {
        RevitRibbonControl revitRibbonControl = RevitRibbonControl.RibbonControl;
        if (revitRibbonControl != null)
        {
            // Reads the flags field at offset 24 of the window-position structure.
            uint flags = (uint)(*(int*)((nint)lpwndpos + 24));
            // Bit 0x40 is tested first, so when both bits are set the ribbon is made visible. Bit
            // 0x80 alone collapses it, and with neither bit set the visibility is left as it is.
            if ((flags & 0x40u) != 0)
            {
                ((UIElement)(object)revitRibbonControl).Visibility = Visibility.Visible;
            }
            else if ((flags & 0x80u) != 0)
            {
                ((UIElement)(object)revitRibbonControl).Visibility = Visibility.Collapsed;
            }
        }
    }

    /// <summary>
    /// Returns false when there is no ribbon, so a missing ribbon reads the same as a disabled one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRibbonEnabled(ARibbonControlWrapper* e)
    {
        if (ComponentManager.Ribbon != null)
        {
            return ((UIElement)(object)ComponentManager.Ribbon).IsEnabled;
        }
        return false;
    }

    /// <summary>
    /// When there is no ribbon, the request is dropped without error.
    /// </summary>
    internal unsafe static void SetRibbonEnabled(ARibbonControlWrapper* e, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
    {
        if (ComponentManager.Ribbon != null)
        {
            ((UIElement)(object)ComponentManager.Ribbon).IsEnabled = bEnabled;
        }
    }

    /// <summary>
    /// This function and the next two forward host window moves, destruction and resizes only when
    /// a ribbon control exists.
    /// </summary>
    internal unsafe static void OnHostWindowMoved(ARibbonControlWrapper* e)
    {
        RevitRibbonControl revitRibbonControl = RevitRibbonControl.RibbonControl;
        if (revitRibbonControl != null)
        {
            revitRibbonControl.HostWindowMoved();
        }
    }

    internal unsafe static void OnHostWindowDestroyed(ARibbonControlWrapper* e)
    {
        RevitRibbonControl revitRibbonControl = RevitRibbonControl.RibbonControl;
        if (revitRibbonControl != null)
        {
            revitRibbonControl.HostWindowDestroyed();
        }
    }

    internal unsafe static void OnHostWindowResized(ARibbonControlWrapper* e, int cx, int cy)
    {
        RevitRibbonControl revitRibbonControl = RevitRibbonControl.RibbonControl;
        if (revitRibbonControl != null)
        {
            // The integer pixel sizes are widened to a WPF Size without scaling.
            Size size = new Size(cx, cy);
            revitRibbonControl.HostWindowResized(size);
        }
    }

    /// <summary>
    /// Returns the static currentDocumentUIType; the wrapper is not used.
    /// </summary>
    internal unsafe static DocumentUIType GetDocumentUIType(ARibbonControlWrapper* e)
    {
        return GetCurrentDocumentUIType();
    }

    /// <summary>
    /// Saves the ribbon's current auto-hide mode at offset 4 of the wrapper, then switches
    /// auto-hide to the enum's default value, which is 0. RestoreRibbonAutoHide reads the saved
    /// mode back.
    /// </summary>
    internal unsafe static void HideRibbonAutoHide(ARibbonControlWrapper* e)
    {
        RevitRibbonControl revitRibbonControl = RevitRibbonControl.RibbonControl;
        if (revitRibbonControl != null)
        {
            *(int*)((nint)e + 4) = (int)revitRibbonControl.AutoHideMode;
            revitRibbonControl.AutoHideMode = default(Autodesk.Internal.Windows.RibbonAutoHideMode);
        }
    }

    internal unsafe static void InstrumentRibbonLaunch(ARibbonControlWrapper* e)
    {
        RevitRibbonControl revitRibbonControl = RevitRibbonControl.RibbonControl;
        if (revitRibbonControl != null)
        {
            revitRibbonControl.instrumentRibbonLaunch();
        }
    }

    /// <summary>
    /// Writes the saved mode back, then zeroes the slot even when no ribbon exists. A restore
    /// without a prior hide therefore sets the mode to 0.
    /// </summary>
    internal unsafe static void RestoreRibbonAutoHide(ARibbonControlWrapper* e)
    {
        RevitRibbonControl revitRibbonControl = RevitRibbonControl.RibbonControl;
        if (revitRibbonControl != null)
        {
            revitRibbonControl.AutoHideMode = (Autodesk.Internal.Windows.RibbonAutoHideMode)(*(int*)((nint)e + 4));
        }
        *(int*)((nint)e + 4) = 0;
    }

    /// <summary>
    /// Returns null for an empty id or when there is no ribbon. IsStringEmpty runs before the
    /// ribbon check, so the native string is always examined first.
    /// </summary>
    internal unsafe static Autodesk.Windows.RibbonCommandItem FindRibbonCommandItem(AString* strCmdId, [MarshalAs(UnmanagedType.U1)] bool contextualTab)
    {
        RevitRibbonControl revitRibbonControl = RevitRibbonControl.RibbonControl;
        if (!IsStringEmpty(strCmdId) && revitRibbonControl != null)
        {
            ItemSearcherByCmdCtrlId id = new ItemSearcherByCmdCtrlId(new string(GetStringChars(strCmdId)));
            RibbonTabWalker ribbonTabWalker = new RibbonTabWalker(id);
            // One searcher and one walker are reused for every tab. Only the walker's Tab changes
            // between passes, so the search result builds up across tabs.
            foreach (Autodesk.Windows.RibbonTab tab in revitRibbonControl.Tabs)
            {
                if (tab == null)
                {
                    continue;
                }
                // When contextualTab is true, only contextual tabs are searched; when it is false,
                // every non-null tab is searched.
                if (contextualTab && !tab.IsContextualTab)
                {
                    continue;
                }
                ribbonTabWalker.Tab = tab;
                ribbonTabWalker.process();
                // The walk stops at the first tab after which the searcher reports cancellation,
                // so later tabs are not visited.
                if (id.isProcessCanceled)
                {
                    break;
                }
            }
            // The as-cast gives null when the found item is not a RibbonCommandItem.
            return id.Result as Autodesk.Windows.RibbonCommandItem;
        }
        return null;
    }

    /// <summary>
    /// Reports false for a command that cannot be found, which is the same answer as for a disabled
    /// command.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRibbonCommandEnabled(ARibbonControlWrapper* e, AString* strCmdId, [MarshalAs(UnmanagedType.U1)] bool contextualTab)
    {
        Autodesk.Windows.RibbonCommandItem ribbonCommandItem = FindRibbonCommandItem(strCmdId, contextualTab);
        if (ribbonCommandItem == null)
        {
            return false;
        }
        return ControlHelper.IsEnabled(ribbonCommandItem);
    }

    /// <summary>
    /// Nothing runs when no item matches.
    /// </summary>
    internal unsafe static void ExecuteRibbonCommand(ARibbonControlWrapper* e, AString* strCmdId, [MarshalAs(UnmanagedType.U1)] bool contextualTab)
    {
        Autodesk.Windows.RibbonCommandItem ribbonCommandItem = FindRibbonCommandItem(strCmdId, contextualTab);
        if (ribbonCommandItem != null)
        {
            // The item's own handler takes priority, and the global ribbon handler is used only
            // when the item has none.
            if (ribbonCommandItem.CommandHandler != null)
            {
                ribbonCommandItem.CommandHandler.Execute(ribbonCommandItem);
            }
            else
            {
                RibbonGlobalHandler.Command.Execute(ribbonCommandItem);
            }
        }
    }

    /// <summary>
    /// Turns an InfoCenter toolbar click into a journal and CIP event. Palette indexes 0 to 3 each
    /// map to an event name, and only index 0 adds details.
    /// </summary>
    internal static void OnInfoToolbarItemClicked(object sender, Autodesk.Internal.InfoCenter.InfoToolbarItemClickedEventArgs args)
    {
        if (args == null)
        {
            Debug.WriteLine("OnToolbarButtonClicked called with NULL argument");
            return;
        }
        string eventName;
        string details = null;
        if (args.PaletteIndex == 0)
        {
            eventName = "Search Button Clicked";
            // For example, a query of "walls" gives the details "[Query String]:walls".
            details = "[Query String]:";
            details += args.QueryText;
        }
        else if (args.PaletteIndex == 1)
        {
            eventName = "Subscription Center Button Clicked";
        }
        else if (args.PaletteIndex == 2)
        {
            eventName = "Communication Center Button Clicked";
        }
        else if (args.PaletteIndex == 3)
        {
            eventName = "Favorites Button Clicked";
        }
        else
        {
            // Any other index asserts in debug builds; eventName stays null and nothing is
            // recorded.
            Debug.Assert(condition: false, "ERROR: Unknown Button Clicked");
            eventName = null;
        }
        if (eventName != null)
        {
            CommCtrConnector.RecordJournalAndCIPEvent(eventName, details, true);
        }
    }

    /// <summary>
    /// Builds one details string from four labeled fields in the order Group, Category, Title, URL,
    /// for example "[Group]:g [Category]:c [Title]:t [URL]:u".
    /// </summary>
    internal static void OnInfoCenterItemLaunched(object sender, Autodesk.Internal.InfoCenter.IcLaunchEventArgs args)
    {
        if (args == null)
        {
            Debug.WriteLine("OnIcLaunch called with NULL argument");
            return;
        }
        string eventName = "InfoCenter Item Clicked";
        string details = "[Group]:";
        details += args.mGroup;
        details += " [Category]:";
        details += args.mCategory;
        details += " [Title]:";
        details += args.mTitle;
        details += " [URL]:";
        details += args.mUrl;
        CommCtrConnector.RecordJournalAndCIPEvent(eventName, details, true);
    }

    /// <summary>
    /// Names where the settings dialog was opened from by comparing the sender's ToString text with
    /// fixed type names.
    /// </summary>
    internal static void OnSettingsDialogLaunched(object sender, EventArgs args)
    {
        if (sender == null)
        {
            Debug.WriteLine("OnSettingsDialogLaunched called with NULL sender object");
            return;
        }
        string eventName = "Settings Dialog Launched from ";
        if (sender.ToString() == "Autodesk.Private.InfoCenter.SearchOptions")
        {
            eventName += "Search drop-down menu";
        }
        else if (sender.ToString() == "Autodesk.Private.InfoCenter.CommunicationCenter")
        {
            eventName += "Communication Center";
        }
        else if (sender.ToString() == "Autodesk.Private.InfoCenter.InfoPalette" || sender.ToString() == "Autodesk.Private.InfoCenter.SubscriptionInfoPalette")
        {
            // Both palette type names lead here, and the sender is cast to InfoPalette to read its
            // name, so either sender must be an InfoPalette.
            eventName += ((Autodesk.Private.InfoCenter.InfoPalette)sender).PaletteName;
            eventName += " Palette";
        }
        else
        {
            // An unrecognised sender asserts in debug builds and returns without recording
            // anything.
            Debug.Assert(condition: false, "ERROR: Settings Dialog Launched from Unknown location: " + sender.ToString());
            return;
        }
        CommCtrConnector.RecordJournalAndCIPEvent(eventName, null, true);
    }

    /// <summary>
    /// The details take one of two forms: a CHM help call records the file name and topic, and any
    /// other call records the URI.
    /// </summary>
    internal static void OnHelpClicked(object sender, Autodesk.Internal.InfoCenter.HelpEventArgs args)
    {
        if (args == null)
        {
            Debug.WriteLine("OnHelpClicked called with NULL argument");
            return;
        }
        string eventName = "InfoCenter Help Button Clicked";
        string details = "";
        if (args.IsChmFile)
        {
            details += "[CHM File Name]:";
            details += args.ChmFilename;
            details += " [Topic]:";
            details += args.Topic;
        }
        else
        {
            details += "[URL]:";
            details += args.Uri;
        }
        CommCtrConnector.RecordJournalAndCIPEvent(eventName, details, true);
    }

    /// <summary>
    /// The sender is cast directly to InfoPalette, so a sender of any other type throws
    /// InvalidCastException instead of being ignored.
    /// </summary>
    internal static void OnPaletteClosed(object sender, EventArgs args)
    {
        if (sender == null)
        {
            Debug.WriteLine("OnPaletteClosed called with NULL sender object");
            return;
        }
        // For example, a palette named "Favorites" gives the event "Favorites Palette Closed".
        string eventName = ((Autodesk.Private.InfoCenter.InfoPalette)sender).PaletteName;
        eventName += " Palette Closed";
        CommCtrConnector.RecordJournalAndCIPEvent(eventName, null, true);
    }

    /// <summary>
    /// Same direct InfoPalette cast as OnPaletteClosed; only the event suffix differs.
    /// </summary>
    internal static void OnPalettePinStateToggled(object sender, EventArgs args)
    {
        if (sender == null)
        {
            Debug.WriteLine("OnPalettePinStateToggled called with NULL sender object");
            return;
        }
        string eventName = ((Autodesk.Private.InfoCenter.InfoPalette)sender).PaletteName;
        eventName += " Palette's Pin State Toggled";
        CommCtrConnector.RecordJournalAndCIPEvent(eventName, null, true);
    }

    /// <summary>
    /// Records one event for each added or removed RSS feed.
    /// </summary>
    internal static void OnRssCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
    {
        if (args == null)
        {
            Debug.WriteLine("OnRssCollectionChanged called with NULL argument");
            return;
        }
        string details;
        // The Add case reads NewItems and the Remove case reads OldItems. Replace, Move and Reset
        // fall through to the final assert and record nothing.
        if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
        {
            string eventName = "RSS Feed Added";
            for (int i = 0; i < args.NewItems.Count; i++)
            {
                // A direct cast, so a non-null item of another type throws; null items assert and
                // are skipped without stopping the loop.
                Autodesk.Internal.InfoCenter.ConfigurationUnit configurationUnit = (Autodesk.Internal.InfoCenter.ConfigurationUnit)args.NewItems[i];
                if (configurationUnit == null)
                {
                    Debug.Assert(condition: false, "ERROR: New RSS Feed added is NULL");
                    continue;
                }
                details = "[Checked]: ";
                // Checked is written as "Yes" or "No". DisplayNum is appended through string
                // concatenation, so its text form is used.
                details += ((!configurationUnit.Checked) ? "No" : "Yes");
                details += " [Subscription name]: ";
                details += configurationUnit.Name;
                details += " [Items to Display]: ";
                details += configurationUnit.DisplayNum;
                details += " [Source]: ";
                details += configurationUnit.Url;
                details += " [Description]: ";
                details += configurationUnit.Description;
                CommCtrConnector.RecordJournalAndCIPEvent(eventName, details, true);
            }
        }
        else if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
        {
            string eventName = "RSS Feed Removed";
            for (int j = 0; j < args.OldItems.Count; j++)
            {
                Autodesk.Internal.InfoCenter.ConfigurationUnit configurationUnit2 = (Autodesk.Internal.InfoCenter.ConfigurationUnit)args.OldItems[j];
                if (configurationUnit2 == null)
                {
                    Debug.Assert(condition: false, "ERROR: Old RSS Feed removed is NULL");
                    continue;
                }
                details = "[Checked]: ";
                details += ((!configurationUnit2.Checked) ? "No" : "Yes");
                details += " [Subscription name]: ";
                details += configurationUnit2.Name;
                details += " [Items to Display]: ";
                details += configurationUnit2.DisplayNum;
                details += " [Source]: ";
                details += configurationUnit2.Url;
                details += " [Description]: ";
                details += configurationUnit2.Description;
                CommCtrConnector.RecordJournalAndCIPEvent(eventName, details, true);
            }
        }
        else
        {
            // Reached for every action other than Add and Remove.
            Debug.Assert(condition: false, "ERROR: Unhandled RssCollectionChanged Action: " + args.Action);
        }
    }

    /// <summary>
    /// Follows the same pattern as OnRssCollectionChanged, with "[Search Location]" in place of the
    /// subscription name and an extra "[Group]" field.
    /// </summary>
    internal static void OnSearchLocationCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
    {
        if (args == null)
        {
            Debug.WriteLine("OnSearchCollectionChanged called with NULL argument");
            return;
        }
        string details;
        if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
        {
            string eventName = "Search Location Added";
            for (int i = 0; i < args.NewItems.Count; i++)
            {
                Autodesk.Internal.InfoCenter.ConfigurationUnit configurationUnit = (Autodesk.Internal.InfoCenter.ConfigurationUnit)args.NewItems[i];
                if (configurationUnit == null)
                {
                    Debug.Assert(condition: false, "ERROR: New Search Location added is NULL");
                    continue;
                }
                details = "[Checked]: ";
                details += ((!configurationUnit.Checked) ? "No" : "Yes");
                details += " [Search Location]: ";
                details += configurationUnit.Name;
                details += " [Group]: ";
                details += configurationUnit.Group;
                details += " [Items to Display]: ";
                details += configurationUnit.DisplayNum;
                details += " [Source]: ";
                details += configurationUnit.Url;
                details += " [Description]: ";
                details += configurationUnit.Description;
                CommCtrConnector.RecordJournalAndCIPEvent(eventName, details, true);
            }
        }
        else if (args.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
        {
            string eventName = "Search Location Removed";
            for (int j = 0; j < args.OldItems.Count; j++)
            {
                Autodesk.Internal.InfoCenter.ConfigurationUnit configurationUnit2 = (Autodesk.Internal.InfoCenter.ConfigurationUnit)args.OldItems[j];
                if (configurationUnit2 == null)
                {
                    Debug.Assert(condition: false, "ERROR: Old Search Location removed is NULL");
                    continue;
                }
                details = "[Checked]: ";
                details += ((!configurationUnit2.Checked) ? "No" : "Yes");
                details += " [Search Location]: ";
                details += configurationUnit2.Name;
                details += " [Group]: ";
                details += configurationUnit2.Group;
                details += " [Items to Display]: ";
                details += configurationUnit2.DisplayNum;
                details += " [Source]: ";
                details += configurationUnit2.Url;
                details += " [Description]: ";
                details += configurationUnit2.Description;
                CommCtrConnector.RecordJournalAndCIPEvent(eventName, details, true);
            }
        }
        else
        {
            Debug.Assert(condition: false, "ERROR: Unhandled SearchCollectionChanged Action: " + args.Action);
        }
    }

    /// <summary>
    /// Search All produces just the text "Search All". Otherwise the group is always written and
    /// the category is added only when it is not null or empty; for example, group "Help" with no
    /// category gives "[Search Group]:Help".
    /// </summary>
    internal static void OnSearchDropDownClicked(object sender, Autodesk.Internal.InfoCenter.SearchLocationClickedEventArgs args)
    {
        if (args == null)
        {
            Debug.WriteLine("OnSearchDropDownClicked called with NULL argument");
            return;
        }
        string eventName = "Search drop-down menu's Item Clicked";
        string details = "";
        if (args.SearchAll)
        {
            details += "Search All";
        }
        else
        {
            details += "[Search Group]:";
            details += args.SearchGroup;
            if (!string.IsNullOrEmpty(args.SearchCategory))
            {
                details += " [Search Category]:";
                details += args.SearchCategory;
            }
        }
        CommCtrConnector.RecordJournalAndCIPEvent(eventName, details, true);
    }

    /// <summary>
    /// Compares str1 with the characters of str2 and treats a compare result of 0 as equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreAtlStringsEqual(ATL.CStringT* str1, ATL.CStringT* str2)
    {
        return CompareAtlString(str1, GetAtlStringChars((ATL.CSimpleStringT*)str2)) == 0;
    }

    /// <summary>
    /// Reads the GCHandle from the first field and casts its target; a target of another type
    /// throws.
    /// </summary>
    internal unsafe static Autodesk.Internal.InfoCenter.PaletteMgr GetPaletteManager(PaletteManagerHandle* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        return (Autodesk.Internal.InfoCenter.PaletteMgr)handle.Target;
    }

    /// <summary>
    /// Allocates 12 raw bytes and constructs the wrapper in place. The flag becomes true only after
    /// construction returns, so if construction throws, the finally block deletes the raw memory
    /// and the exception continues. A null allocation returns null without constructing anything.
    /// </summary>
    internal unsafe static InfoCenterWrapperBase* CreateInfoCenterWrapper(DLLAccess_UIFrameworkInteropImpl* e, HWND__* hParent)
    {
        InfoCenterWrapper* ptr = (InfoCenterWrapper*)AllocateMemory(12u);
        bool flag = false;
        InfoCenterWrapper* result;
        try
        {
            if (ptr != null)
            {
                result = ConstructInfoCenterWrapper(ptr, hParent);
            }
            else
            {
                result = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                @delete(ptr);
            }
        }
        return (InfoCenterWrapperBase*)result;
    }

    /// <summary>
    /// Returns the InfoCenter toolbar host's window handle as a native pointer; the wrapper is not
    /// read.
    /// </summary>
    internal unsafe static HWND__* GetInfoCenterToolBarHandle(InfoCenterWrapper* e)
    {
        return (HWND__*)ComponentManager.InfoCenterToolBarHost.Handle.ToPointer();
    }

    /// <summary>
    /// Posts infoCenterInitializedMessage to the window stored at offset 4 before anything else,
    /// whether or not a palette manager exists. Returns false, leaving offset 8 untouched, when
    /// there is no manager.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool InitializeInfoCenter(InfoCenterWrapper* e)
    {
        PostMessageW((HWND__*)(*(int*)((nint)e + 4)), infoCenterInitializedMessage, 0u, 0);
        Autodesk.Internal.InfoCenter.PaletteMgr infoCenterPaletteManager = ComponentManager.InfoCenterPaletteManager;
        if (infoCenterPaletteManager != null)
        {
            // Initialize runs only if the manager is not yet initialized, so the manager is never
            // initialized twice here.
            if (!infoCenterPaletteManager.Initialized)
            {
                infoCenterPaletteManager.Initialize();
            }
            // Each successful call adds this help handler to HelpClicked.
            infoCenterPaletteManager.HelpClicked += OnInfoCenterHelpInvoked;
            Autodesk.Internal.InfoCenter.PaletteMgr infoCenterPaletteManager2 = ComponentManager.InfoCenterPaletteManager;
            if (infoCenterPaletteManager2 != null)
            {
                infoCenterPaletteManager2.Configuration.IsEnabledDidYouKnowBalloons = false;
            }
            CommCtrConnector.AddProductDownloadsUrl();
            // A 1-byte journal host is built with the same allocate, construct and delete-on-throw
            // pattern. Its pointer, which may be null, is then stored at offset 8 of the wrapper.
            InfoCenterJournalHost* ptr = (InfoCenterJournalHost*)AllocateMemory(1u);
            bool flag = false;
            InfoCenterJournalHost* value;
            try
            {
                if (ptr != null)
                {
                    value = ConstructInfoCenterJournalHost(ptr);
                }
                else
                {
                    value = null;
                }
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    @delete(ptr);
                }
            }
            *(int*)((nint)e + 8) = (int)value;
            return true;
        }
        return false;
    }

    internal unsafe static void DisposeInfoCenterPalettes(InfoCenterWrapper* e)
    {
        CommCtrConnector.DisposeInfoCenterPaletteManager();
    }

    internal static void OnInfoCenterHelpInvoked(object sender, Autodesk.Internal.InfoCenter.HelpEventArgs args)
    {
        CommCtrConnector.InvokeHelp(args.ChmFilename, args.Topic);
    }

    /// <summary>
    /// Works only once offset 8 holds a nonzero journal-host pointer, so it has no effect before a
    /// successful InitializeInfoCenter.
    /// </summary>
    internal unsafe static void SetInfoCenterProperty(InfoCenterWrapper* e, char* strPropertyName, char* strPropertyValue)
    {
        if (*(int*)((nint)e + 8) != 0)
        {
            string propertyValue = new string(strPropertyValue);
            SetConnectorProperty(new string(strPropertyName), propertyValue);
        }
    }

    /// <summary>
    /// This function and the next three forward playback, target registration and start/stop of
    /// journaling to the static JournalUIAutomation.
    /// </summary>
    internal unsafe static void PlayBackJournal(JournalUIAutomationWrapper* e, AString* journalStr)
    {
        JournalUIAutomation.playBack(new string(GetStringBuffer(journalStr)));
    }

    internal unsafe static void RegisterJournalTarget(JournalUIAutomationWrapper* e, AString* target)
    {
        JournalUIAutomation.registerTarget(new string(GetStringBuffer(target)));
    }

    internal unsafe static void StartJournaling(JournalUIAutomationWrapper* e)
    {
        JournalUIAutomation.startJournaling();
    }

    internal unsafe static void StopJournaling(JournalUIAutomationWrapper* e)
    {
        JournalUIAutomation.stopJournaling();
    }

    internal unsafe static void LoadShortcutCommands(DLLAccess_UIFrameworkInteropImpl* e)
    {
        UIFramework.ShortcutsHelper.LoadCommands();
    }

    /// <summary>
    /// Like the other handlers here, it always reports Visible.
    /// </summary>
    internal unsafe static ACommandHandler.Ws GetShortcutDialogWs(ShortcutDialogHandler* e)
    {
        return ACommandHandler.Ws.Visible;
    }

    /// <summary>
    /// Always allows the shortcut dialog; the context is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CanRunShortcutDialog(ShortcutDialogHandler* e, ACommandContext* context)
    {
        return true;
    }

    internal unsafe static void ReleaseShortcutDialogHandler(ShortcutDialogHandler* e)
    {
        ReleaseCommandHandler((ACommandHandler*)e);
    }

    /// <summary>
    /// The undo and redo buttons are initialised before Quick Access Toolbar journaling starts.
    /// </summary>
    internal unsafe static void InitializeQuickAccessToolbar(QuickAccessToolbarWrapper* e)
    {
        RevitQuickAccessToolbar.InitializeUndoRedoButtons();
        RevitQuickAccessToolbar.InitializeJournaling();
    }

    /// <summary>
    /// True only when the toolbar location equals the enum's default value, which is 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsQuickAccessToolBarAtDefault(QuickAccessToolbarWrapper* e)
    {
        return ComponentManager.QuickAccessToolBarLocation == default(Autodesk.Windows.ToolBars.QuickAccessToolBarLocation);
    }

    internal static RevitRibbonControl GetRibbonHolderControl()
    {
        return RibbonHolder.m_ribbon;
    }

    /// <summary>
    /// Has the shape of a WPF HwndSource hook. For message 135 it marks the message handled and
    /// returns 4. For every other message it returns zero and leaves handled unchanged, so normal
    /// processing continues.
    /// </summary>
    internal static IntPtr HandleWindowMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        if (msg == 135)
        {
            handled = true;
            return new IntPtr(4);
        }
        return IntPtr.Zero;
    }

    internal static string GetExternalXamlDirectory()
    {
        return CommonUtility.ExternalXAMLDirectory;
    }

    internal static string GetDefaultExternalXamlDirectory()
    {
        return CommonUtility.DefaultExternalXAMLDirectory;
    }

    /// <summary>
    /// The cache for the new directory is cleared before the path is stored, so later loads cannot
    /// pick up XAML cached for that path.
    /// </summary>
    internal static void SetExternalXamlDirectory(string str)
    {
        RevitRibbonControl.clearCachedXaml(str);
        CommonUtility.ExternalXAMLDirectory = str;
    }

    internal static DocumentUIType GetCurrentDocumentUIType()
    {
        return currentDocumentUIType;
    }

    /// <summary>
    /// Any exception from loading the state is shown to the user in a message box with its full
    /// text and is not rethrown, so the native caller always sees a normal return.
    /// </summary>
    internal unsafe static void LoadUIState(AString* strStateFile)
    {
        try
        {
            UIStateManager.LoadState(new string(GetStringBuffer(strStateFile)));
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.ToString());
        }
    }

    /// <summary>
    /// An item matches when its command id equals id, or when it has a bar control id whose
    /// ControlId equals id. For example, an item with command "X" and control "Y" matches both "X"
    /// and "Y". A null item or an empty id never matches.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsRibbonItemMatch(Autodesk.Windows.RibbonItem item, string id)
    {
        if (item != null && !string.IsNullOrEmpty(id))
        {
            BarControlId barControlId = ControlHelper.GetBarControlId(item);
            if (!(ControlHelper.GetCommandId(item) == id) && (barControlId == null || !(barControlId.ControlId == id)))
            {
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Searches depth first and checks each item before its children, so the first match in
    /// collection order wins. Only ApplicationMenuItem children are searched; other container items
    /// are not entered.
    /// </summary>
    internal static Autodesk.Windows.RibbonItem FindRibbonItemById(IEnumerable<Autodesk.Windows.RibbonItem> collection, string id)
    {
        if (!string.IsNullOrEmpty(id) && collection != null)
        {
            foreach (Autodesk.Windows.RibbonItem item in collection)
            {
                if (IsRibbonItemMatch(item, id))
                {
                    return item;
                }
                Autodesk.Windows.ApplicationMenuItem applicationMenuItem = item as Autodesk.Windows.ApplicationMenuItem;
                if (applicationMenuItem != null && applicationMenuItem.Items != null)
                {
                    Autodesk.Windows.RibbonItem ribbonItem = FindRibbonItemById(applicationMenuItem.Items, id);
                    if (ribbonItem != null)
                    {
                        return ribbonItem;
                    }
                }
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// InitializeMenu runs first so that the application menu exists before it is searched. The
    /// four fixed buttons are checked, then open documents, then recent documents, then the menu
    /// items, so when two entries share an id, the earlier one in this order is returned.
    /// </summary>
    internal static Autodesk.Windows.RibbonItem FindApplicationMenuItem(string id)
    {
        RevitApplicationMenu.InitializeMenu();
        if (ComponentManager.ApplicationMenu == null)
        {
            return null;
        }
        Autodesk.Windows.ApplicationMenu applicationMenu = ComponentManager.ApplicationMenu;
        if (IsRibbonItemMatch(applicationMenu.OpenDocumentsButton, id))
        {
            return applicationMenu.OpenDocumentsButton;
        }
        if (IsRibbonItemMatch(applicationMenu.RecentDocumentsButton, id))
        {
            return applicationMenu.RecentDocumentsButton;
        }
        if (IsRibbonItemMatch(applicationMenu.ExitButton, id))
        {
            return applicationMenu.ExitButton;
        }
        if (IsRibbonItemMatch(applicationMenu.OptionsButton, id))
        {
            return applicationMenu.OptionsButton;
        }
        if (applicationMenu.MenuContent == null)
        {
            return null;
        }
        MenuContent menuContent = applicationMenu.MenuContent;
        // Each list is searched only when it is non-null; a miss falls through to the next list.
        if (menuContent.OpenDocuments != null)
        {
            Autodesk.Windows.RibbonItem ribbonItem = FindRibbonItemById(menuContent.OpenDocuments, id);
            if (ribbonItem != null)
            {
                return ribbonItem;
            }
        }
        if (menuContent.RecentDocuments != null)
        {
            Autodesk.Windows.RibbonItem ribbonItem = FindRibbonItemById(menuContent.RecentDocuments, id);
            if (ribbonItem != null)
            {
                return ribbonItem;
            }
        }
        return FindRibbonItemById(menuContent.Items, id);
    }

    internal unsafe static HWND__* CreateFrameWindow(DLLAccess_UIFrameworkInteropImpl* e, HWND__* parent, int x, int y, int width, int height)
    {
        return CreateFrameHwnd(parent, x, y, width, height);
    }

    /// <summary>
    /// Command availability is re-queried before the sketch gallery update, which receives an empty
    /// string.
    /// </summary>
    internal unsafe static void RefreshSketchGallery(DLLAccess_UIFrameworkInteropImpl* e)
    {
        System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        RevitRibbonControl.updateSketchGallery("");
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsDocumentUITypeActive(DLLAccess_UIFrameworkInteropImpl* e, DocumentUIType type)
    {
        return IsCurrentDocumentUIType(type);
    }

    /// <summary>
    /// Option 0 selects the light theme and option 1 the dark theme; any other value leaves the
    /// current theme unchanged.
    /// </summary>
    internal unsafe static void SetThemeFromOption(DLLAccess_UIFrameworkInteropImpl* e, int option)
    {
        switch (option)
        {
            case 0:
                ComponentManager.CurrentTheme = Autodesk.Internal.Windows.Themes.Light;
                break;
            case 1:
                ComponentManager.CurrentTheme = Autodesk.Internal.Windows.Themes.Dark;
                break;
        }
    }

    /// <summary>
    /// Reacts only to ToolTip changes on ribbon items whose tooltip is a RibbonToolTip, and turns
    /// that tooltip's help off.
    /// </summary>
    internal static void OnRibbonItemPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName.Equals("ToolTip"))
        {
            Autodesk.Windows.RibbonItem ribbonItem = sender as Autodesk.Windows.RibbonItem;
            if (null != ribbonItem && ribbonItem.ToolTip is RibbonToolTip)
            {
                ((RibbonToolTip)ribbonItem.ToolTip).IsHelpEnabled = false;
            }
        }
    }

    internal unsafe static void UpdateTypeSelectors(DLLAccess_UIFrameworkInteropImpl* e)
    {
        RevitRibbonControl revitRibbonControl = RibbonHolder.m_ribbon;
        if (revitRibbonControl != null)
        {
            revitRibbonControl.updateTypeSelectors();
        }
    }

    /// <summary>
    /// The Quick Access Toolbar button and the ribbon item are both looked up by "TypeSelector" and
    /// updated independently, so either can be missing without affecting the other.
    /// </summary>
    internal unsafe static void SetTypeSelectorEnabled(DLLAccess_UIFrameworkInteropImpl* e, [MarshalAs(UnmanagedType.U1)] bool bEnable)
    {
        Autodesk.Windows.RibbonItem ribbonItem = RevitQuickAccessToolbar.FindQuickAccessToolbarButton("TypeSelector");
        if (ribbonItem != null)
        {
            ribbonItem.IsEnabled = bEnable;
        }
        RevitRibbonControl revitRibbonControl = RibbonHolder.m_ribbon;
        if (revitRibbonControl != null)
        {
            TypeSelector typeSelector = revitRibbonControl.FindItem("TypeSelector", true) as TypeSelector;
            if (typeSelector != null)
            {
                typeSelector.IsEnabled = bEnable;
            }
        }
    }

    internal unsafe static void NotifyTransactionPermittedChanged(DLLAccess_UIFrameworkInteropImpl* e)
    {
        LineStyleComboEnabledState.notifyNewTransactionPermittedChanged();
    }

    /// <summary>
    /// Does nothing when the holder has no ribbon; otherwise the panel name is copied into a
    /// managed string.
    /// </summary>
    internal unsafe static void UpdateSystemSelector(DLLAccess_UIFrameworkInteropImpl* e, char* strPanelName)
    {
        RevitRibbonControl revitRibbonControl = RibbonHolder.m_ribbon;
        if (revitRibbonControl != null)
        {
            revitRibbonControl.updateRbsSystemSelector(new string(strPanelName));
        }
    }

    internal unsafe static void ShowApplicationMenu(DLLAccess_UIFrameworkInteropImpl* e, HWND__* hWnd, int x, int y, int nMaxHeight, [MarshalAs(UnmanagedType.U1)] bool bShowToUpper, [MarshalAs(UnmanagedType.U2)] char accessKey)
    {
        RevitApplicationMenu.Show();
    }

    internal unsafe static AppMenuWrapperBase* CreateAppMenuWrapper(DLLAccess_UIFrameworkInteropImpl* e)
    {
        AppMenuWrapper* ptr = (AppMenuWrapper*)AllocateMemory(4u);
        bool flag = false;
        AppMenuWrapper* result;
        try
        {
            if (ptr != null)
            {
                result = ConstructAppMenuWrapper(ptr);
            }
            else
            {
                result = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                @delete(ptr);
            }
        }
        return (AppMenuWrapperBase*)result;
    }

    internal unsafe static QuickAccessToolbarWrapperBase* CreateQuickAccessToolbarWrapper(DLLAccess_UIFrameworkInteropImpl* e)
    {
        QuickAccessToolbarWrapper* ptr = (QuickAccessToolbarWrapper*)AllocateMemory(4u);
        bool flag = false;
        QuickAccessToolbarWrapper* result;
        try
        {
            if (ptr != null)
            {
                result = ConstructQuickAccessToolbarWrapper(ptr);
            }
            else
            {
                result = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                @delete(ptr);
            }
        }
        return (QuickAccessToolbarWrapperBase*)result;
    }

    /// <summary>
    /// Clears both the design-option combo and the workset combo, each looked up by its id. Either
    /// may be absent.
    /// </summary>
    internal unsafe static void ClearDesignOptionCombos(DLLAccess_UIFrameworkInteropImpl* e)
    {
        RevitRibbonControl revitRibbonControl = RibbonHolder.m_ribbon;
        if (revitRibbonControl != null)
        {
            DesignOptionCombo designOptionCombo = revitRibbonControl.FindItem("DesignOptions", false) as DesignOptionCombo;
            if (designOptionCombo != null)
            {
                designOptionCombo.clear();
            }
            WorkSetCombo workSetCombo = revitRibbonControl.FindItem("workset_option", false) as WorkSetCombo;
            if (workSetCombo != null)
            {
                workSetCombo.clear();
            }
        }
    }

    /// <summary>
    /// Only the design-option combo is rebuilt; the workset combo is not touched.
    /// </summary>
    internal unsafe static void BuildDesignOptionContent(DLLAccess_UIFrameworkInteropImpl* e)
    {
        RevitRibbonControl revitRibbonControl = RibbonHolder.m_ribbon;
        if (revitRibbonControl != null)
        {
            DesignOptionCombo designOptionCombo = revitRibbonControl.FindItem("DesignOptions", false) as DesignOptionCombo;
            if (designOptionCombo != null)
            {
                designOptionCombo.BuildContent();
            }
        }
    }

    /// <summary>
    /// Returns false when either the ribbon or the workset combo is missing.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsWorksetComboOpened(DLLAccess_UIFrameworkInteropImpl* e)
    {
        RevitRibbonControl revitRibbonControl = RibbonHolder.m_ribbon;
        if (revitRibbonControl != null)
        {
            WorkSetCombo workSetCombo = revitRibbonControl.FindItem("workset_option", false) as WorkSetCombo;
            if (workSetCombo != null)
            {
                return workSetCombo.IsOpened;
            }
        }
        return false;
    }

    /// <summary>
    /// Stays false when the holder has no ribbon.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsPromotedControl(DLLAccess_UIFrameworkInteropImpl* e, uint nCtrlId, char* pDialogDescriptor)
    {
        bool result = false;
        RevitRibbonControl revitRibbonControl = RibbonHolder.m_ribbon;
        if (revitRibbonControl != null)
        {
            result = revitRibbonControl.isPromotedControl(nCtrlId, new string(pDialogDescriptor));
        }
        return result;
    }

    /// <summary>
    /// The ribbon wrapper takes 8 bytes and uses the same allocate, construct and delete-on-throw
    /// pattern as CreateInfoCenterWrapper; offset 4 is the slot HideRibbonAutoHide saves into.
    /// </summary>
    internal unsafe static ARibbonControlBase* CreateRibbonControlWrapper(DLLAccess_UIFrameworkInteropImpl* e)
    {
        ARibbonControlWrapper* ptr = (ARibbonControlWrapper*)AllocateMemory(8u);
        bool flag = false;
        ARibbonControlWrapper* result;
        try
        {
            if (ptr != null)
            {
                result = ConstructRibbonControlWrapper(ptr);
            }
            else
            {
                result = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                @delete(ptr);
            }
        }
        return (ARibbonControlBase*)result;
    }

    /// <summary>
    /// Allocates 4 bytes and builds the journal automation wrapper with the same delete-on-throw
    /// pattern.
    /// </summary>
    internal unsafe static JournalUIAutomationWrapperBase* CreateJournalUIAutomationWrapper(DLLAccess_UIFrameworkInteropImpl* e)
    {
        JournalUIAutomationWrapper* ptr = (JournalUIAutomationWrapper*)AllocateMemory(4u);
        bool flag = false;
        JournalUIAutomationWrapper* result;
        try
        {
            if (ptr != null)
            {
                result = ConstructJournalUIAutomationWrapper(ptr);
            }
            else
            {
                result = null;
            }
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                @delete(ptr);
            }
        }
        return (JournalUIAutomationWrapperBase*)result;
    }

    /// <summary>
    /// Ribbon XAML is loaded before the tooltip, CommonUtility and component-host services are
    /// initialised.
    /// </summary>
    internal unsafe static void InitializeUIFramework(DLLAccess_UIFrameworkInteropImpl* e)
    {
        LoadRibbonXaml();
        RvtTooltip.Initialize();
        CommonUtility.Initialize();
        ComponentHostService.Initialize();
    }

    internal unsafe static void ClearDialogBarPanel(DLLAccess_UIFrameworkInteropImpl* e, AString* strDlgId)
    {
        RevitRibbonControl revitRibbonControl = RibbonHolder.m_ribbon;
        if (revitRibbonControl != null)
        {
            revitRibbonControl.clearDBarPanel(new string(GetStringBuffer(strDlgId)));
        }
    }

    internal unsafe static void InitDialogBarPanel(DLLAccess_UIFrameworkInteropImpl* e, AString* strDlgId)
    {
        RevitRibbonControl revitRibbonControl = RibbonHolder.m_ribbon;
        if (revitRibbonControl != null)
        {
            revitRibbonControl.initDBarPanel(new string(GetStringBuffer(strDlgId)));
        }
    }

    /// <summary>
    /// Checks the holder's ribbon before calling the static gallery update with the command text.
    /// </summary>
    internal unsafe static void UpdateSketchGalleryCommand(DLLAccess_UIFrameworkInteropImpl* e, AString* strCommand)
    {
        if (RibbonHolder.m_ribbon != null)
        {
            RevitRibbonControl.updateSketchGallery(new string(GetStringBuffer(strCommand)));
        }
    }

    internal unsafe static void ShowEnhancedTooltip(DLLAccess_UIFrameworkInteropImpl* e, AString* str)
    {
        EnhancedTooltipImpl.Show(new string(GetStringBuffer(str)));
    }

    internal unsafe static void CloseEnhancedTooltip(DLLAccess_UIFrameworkInteropImpl* e)
    {
        EnhancedTooltipImpl.Close();
    }

    internal unsafe static void ReloadExternalXaml(DLLAccess_UIFrameworkInteropImpl* e)
    {
        LoadRibbonXaml();
    }

    internal unsafe static void LoadUIStateFile(DLLAccess_UIFrameworkInteropImpl* e, AString* strStateFile)
    {
        LoadUIState(strStateFile);
    }

    internal unsafe static void SaveUIState(DLLAccess_UIFrameworkInteropImpl* e, AString* strStateFile)
    {
        UIStateManager.SaveState(new string(GetStringBuffer(strStateFile)));
    }

    /// <summary>
    /// A null manager gives false. The sketch edit class is tested before the multi-sketch class,
    /// and a manager of neither kind gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsEditModeActive(DLLAccess_UIFrameworkInteropImpl* e, EditModeMgr* pMgr)
    {
        if (pMgr != null)
        {
            CRuntimeClass* value = ToCRuntimeClass(GetSketchEditRuntimeClass());
            if (IsKindOfClass((CObject*)pMgr, value) != 0)
            {
                return IsSketchEditActive((SketchEditMgr*)pMgr);
            }
        }
        if (pMgr != null)
        {
            CRuntimeClass* value = ToCRuntimeClass(GetMultiSketchRuntimeClass());
            if (IsKindOfClass((CObject*)pMgr, value) != 0)
            {
                return IsMultiSketchEditActive((MultiSketchElemEditMgr*)pMgr);
            }
        }
        return false;
    }

    /// <summary>
    /// An empty id gives false. Otherwise the search order is the Quick Access Toolbar standard
    /// commands, InfoCenter toolbar items, the application menu, the ribbon and then every status
    /// bar tray source; the first hit returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsCommandAvailable(DLLAccess_UIFrameworkInteropImpl* e, AString* id)
    {
        if (IsStringEmpty(id))
        {
            return false;
        }
        string commandId = new string(GetStringBuffer(id));
        if (ComponentManager.QuickAccessToolBar != null && FindRibbonItemById(ComponentManager.QuickAccessToolBar.StandardCommands, commandId) != null)
        {
            return true;
        }
        if (ComponentManager.InfoCenterToolBar != null && ComponentManager.InfoCenterToolBar.Source != null && FindRibbonItemById(ComponentManager.InfoCenterToolBar.Source.Items, commandId) != null)
        {
            return true;
        }
        // FindApplicationMenuItem also initialises the application menu, so this check can create
        // it as a side effect.
        if (FindApplicationMenuItem(commandId) != null)
        {
            return true;
        }
        if (RevitRibbonControl.RibbonControl != null && RevitRibbonControl.RibbonControl.findRibbonItemByCommandControlId(commandId))
        {
            return true;
        }
        // The as-cast skips the tray search when the tray is missing or is not a
        // StatusBarTraySource.
        Autodesk.Windows.ToolBars.StatusBarTraySource statusBarTraySource = RevitApplicationFrameStatusBar.mStandardStatusBarTray as Autodesk.Windows.ToolBars.StatusBarTraySource;
        if (statusBarTraySource != null)
        {
            Autodesk.Windows.ToolBars.ToolBarSourceCollection items = statusBarTraySource.Items;
            if (items != null)
            {
                foreach (Autodesk.Windows.ToolBars.ToolBarSource item in items)
                {
                    if (FindRibbonItemById(item.Items, commandId) != null)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    internal unsafe static void PlayBackRibbonJournal(DLLAccess_UIFrameworkInteropImpl* e, AString* journalStr)
    {
        JournalRibbonEvent.playBack(new string(GetStringBuffer(journalStr)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SuppressEnhancedTooltip(DLLAccess_UIFrameworkInteropImpl* e, [MarshalAs(UnmanagedType.U1)] bool bSuppressible)
    {
        return EnhancedTooltipImpl.SuppressOnShow(bSuppressible);
    }

    /// <summary>
    /// Always throws AccessViolationException, so nothing after a call to it runs.
    /// </summary>
    internal unsafe static void ThrowAccessViolation(DLLAccess_UIFrameworkInteropImpl* e)
    {
        throw new AccessViolationException();
    }

    /// <summary>
    /// Allocates a normal GCHandle to the split button and stores its value in the first 32-bit
    /// field. The button stays alive until FreeSplitButtonHandle releases the handle.
    /// </summary>
    internal unsafe static GcHandleCarrier* CreateSplitButtonHandle(GcHandleCarrier* e, Autodesk.Windows.RibbonSplitButton target)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(target);
        *(int*)e = (int)value.ToPointer();
        return e;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeSplitButtonHandle(GcHandleCarrier* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        handle.Free();
        *(int*)e = 0;
    }

    /// <summary>
    /// Same store pattern for a ribbon item; GetRibbonItemTarget reads it back and
    /// FreeRibbonItemHandle releases it.
    /// </summary>
    internal unsafe static GcHandleHolder* CreateRibbonItemHandle(GcHandleHolder* e, Autodesk.Windows.RibbonItem target)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(target);
        *(int*)e = (int)value.ToPointer();
        return e;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeRibbonItemHandle(GcHandleHolder* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        handle.Free();
        *(int*)e = 0;
    }

    internal unsafe static Autodesk.Windows.RibbonItem GetRibbonItemTarget(GcHandleHolder* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        return (Autodesk.Windows.RibbonItem)handle.Target;
    }

    /// <summary>
    /// Same store pattern for a list button, released by FreeListButtonHandle.
    /// </summary>
    internal unsafe static GcHandleSlot* CreateListButtonHandle(GcHandleSlot* e, Autodesk.Windows.RibbonListButton target)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(target);
        *(int*)e = (int)value.ToPointer();
        return e;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeListButtonHandle(GcHandleSlot* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        handle.Free();
        *(int*)e = 0;
    }

    /// <summary>
    /// Same store pattern for a string, which GetStringHandleValue reads back.
    /// </summary>
    internal unsafe static GcHandleBox* CreateStringHandle(GcHandleBox* e, string target)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(target);
        *(int*)e = (int)value.ToPointer();
        return e;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeStringHandleEntry(GcHandleBox* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        handle.Free();
        *(int*)e = 0;
    }

    /// <summary>
    /// A null target gives null; a target of another type throws InvalidCastException.
    /// </summary>
    internal unsafe static string GetStringHandleValue(GcHandleBox* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        return (string)handle.Target;
    }

    /// <summary>
    /// Same store pattern for a ribbon control, read by GetRibbonControlTarget and released by
    /// FreeRibbonControlHandle.
    /// </summary>
    internal unsafe static GcHandleCell* CreateRibbonControlHandle(GcHandleCell* e, UIFramework.RevitRibbonControl target)
    {
        IntPtr value = (IntPtr)GCHandle.Alloc(target);
        *(int*)e = (int)value.ToPointer();
        return e;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeRibbonControlHandle(GcHandleCell* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        handle.Free();
        *(int*)e = 0;
    }

    internal unsafe static UIFramework.RevitRibbonControl GetRibbonControlTarget(GcHandleCell* e)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        return (UIFramework.RevitRibbonControl)handle.Target;
    }

    internal unsafe static void @delete(void* e, void* t)
    {
    }

    /// <summary>
    /// Reads the flag byte at offset 0x24; any nonzero value counts as dirty.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsShortcutFileDirty(ShortcutsFileIO* e)
    {
        return *(byte*)((nint)e + 0x24) != 0;
    }

    /// <summary>
    /// Compares the const iterator embedded four bytes into the first iterator with the other one,
    /// and negates IsEqualCuIterator's answer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNotEqualCuIterator(std.cu.iterator* e, std.cu.const_iterator* _X)
    {
        return !IsEqualCuIterator((std.cu.const_iterator*)((nint)e + 4), _X);
    }

    /// <summary>
    /// Reads the helper pointer from the first field; a null pointer means nothing is released.
    /// </summary>
    internal unsafe static void ReleaseShortcutsHelper(ShortcutsHelperPointer* e)
    {
        ShortcutsHelper* ptr = (ShortcutsHelper*)(nint)(*(int*)e);
        if (ptr != null)
        {
            *(int*)ptr = 0;
            *(int*)((nint)ptr + 4) = 0;
            // The helper's first two 32-bit fields are zeroed before it is deleted. The holder's
            // own field is left unchanged.
            @delete(ptr);
        }
    }

    /// <summary>
    /// A dllmain reason of uint.MaxValue gives true, and so does any vcclrit reason other than
    /// uint.MaxValue. Otherwise the result is true unless the dllmain reason is 0 or 1; for
    /// example, reason 1 with a vcclrit reason of uint.MaxValue gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNativeDllMainActive()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
    }

    internal unsafe static int KeepAliveCookie(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when per-process state exists and is not initialised, or when native globals exist, are
    /// not initialised and the native startup state is still uninitialized.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool NeedsDefaultDomainInitialization()
    {
        return (HasPerProcessState() && !perProcessInitialized) || (HasNativeGlobals() && !nativeInitialized && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    /// <summary>
    /// This function and the six that follow each reset a single static flag or progress state to
    /// zero.
    /// </summary>
    internal unsafe static void ResetExitRegistered()
    {
        exitRegistered = 0;
    }

    internal unsafe static void ResetExitGuard()
    {
        exitGuard = 0;
    }

    internal unsafe static void ResetStartupFlag()
    {
        startupFlag = false;
    }

    internal unsafe static void ResetProgressStateM()
    {
        progressStateM = (CrtImplementationDetails.Progress.State)0;
    }

    internal unsafe static void ResetProgressStateH()
    {
        progressStateH = (CrtImplementationDetails.Progress.State)0;
    }

    internal unsafe static void ResetProgressStateP()
    {
        progressStateP = (CrtImplementationDetails.Progress.State)0;
    }

    internal unsafe static void ResetProgressStateC()
    {
        progressStateC = (CrtImplementationDetails.Progress.State)0;
    }

    /// <summary>
    /// The message is stored in the handle before InitializeDefaultDomain runs. If that step throws
    /// and the failure is reported from the handle, as InitializeNativeModule does, this is the
    /// text that is shown.
    /// </summary>
    internal unsafe static void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* e)
    {
        SetHandleMessage((GcHandleBox*)e, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }

    /// <summary>
    /// Same message-before-step order as InitializeDefaultAppDomain, this time for attaching
    /// OnProcessExitEvent to the unload events.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void RegisterProcessExitHandler(CrtImplementationDetails.LanguageSupport* e)
    {
        SetHandleMessage((GcHandleBox*)e, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUnloadHandler(new EventHandler(OnProcessExitEvent));
    }

    internal unsafe static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// The exit callback runs first and the per-process flag is cleared. The native runtime is shut
    /// down and marked uninitialized only when this module started it, while nativeInitialized is
    /// always cleared. Always returns 0.
    /// </summary>
    internal unsafe static int RunExitCleanup(void* cookie)
    {
        _exit_callback();
        perProcessInitialized = false;
        if (nativeInitializedByModule)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            nativeInitializedByModule = false;
        }
        nativeInitialized = false;
        return 0;
    }

    /// <summary>
    /// Runs only when exitRegistered is nonzero, and only for the first caller, because Exchange
    /// returns the previous value of exitGuard.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void OnProcessExitEvent(object source, EventArgs arguments)
    {
        if (exitRegistered != 0 && Interlocked.Exchange(ref exitGuard, 1) == 0)
        {
            // The default domain is uninitialised only when the shared count reaches zero. For
            // example, with a count of 2 the first exit leaves 1 and skips that step.
            bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
            _app_exit_callback();
            if (lastDomain)
            {
                UninitializeDefaultDomain();
            }
        }
    }

    /// <summary>
    /// Undoes the domain increment and runs the app exit callback after a failed load,
    /// uninitialising the default domain when the count reaches zero.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal unsafe static void HandleInitFailure(CrtImplementationDetails.LanguageSupport* e, Exception innerException)
    {
        try
        {
            bool lastDomain = Interlocked.Decrement(ref domainCount) == 0;
            RunAppExitCallback();
            if (lastDomain)
            {
                UninitializeDefaultDomain();
            }
        }
        catch (Exception ex)
        {
            // If cleanup itself fails, the original load exception and the cleanup exception are
            // thrown together as an AggregateException.
            ChainExceptions(innerException, ex);
        }
        catch
        {
            // A thrown object that is not an Exception is chained as null, so only the original
            // exception is carried.
            ChainExceptions(innerException, null);
        }
    }

    /// <summary>
    /// The flag records whether the domain count was raised, so a failure only triggers cleanup
    /// when there is something to undo.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal unsafe static void InitializeNativeModule(CrtImplementationDetails.LanguageSupport* e)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleMessage((GcHandleBox*)e, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                // The increment sits in the finally block of an empty try inside a constrained
                // region, so it cannot be cut off between the increment and setting the flag.
                Interlocked.Increment(ref domainCount);
                flag = true;
            }
            // Language support initialisation runs after the count is raised; whatever message is
            // in the handle when it fails is the one reported.
            InitializeLanguageSupport(e);
        }
        catch (Exception ex)
        {
            if (flag)
            {
                HandleInitFailure(e, ex);
            }
            // After any cleanup, this always throws a ModuleLoadException built from the handle's
            // current message. If HandleInitFailure has already thrown an AggregateException, this
            // line is never reached.
            ReportExceptionMessage(GetStringHandleValue((GcHandleBox*)e), ex);
        }
        catch
        {
            if (flag)
            {
                HandleInitFailure(e, null);
            }
            ReportExceptionMessage(GetStringHandleValue((GcHandleBox*)e), null);
        }
    }

    /// <summary>
    /// Gives the structure a GCHandle with a null target. Later stages store their failure messages
    /// in it through SetHandleMessage.
    /// </summary>
    internal unsafe static CrtImplementationDetails.LanguageSupport* CreateLanguageSupportHandle(CrtImplementationDetails.LanguageSupport* e)
    {
        AllocateEmptyHandle((GcHandleBox*)e);
        return e;
    }

    /// <summary>
    /// Releases the message handle through the shared free routine, which zeroes the slot.
    /// </summary>
    internal unsafe static void FreeLanguageSupportHandle(CrtImplementationDetails.LanguageSupport* e)
    {
        FreeStringHandleEntry((GcHandleBox*)e);
    }

    [DebuggerStepThrough]
    internal unsafe static GcHandleBox* AllocateEmptyHandle(GcHandleBox* e)
    {
        // GCHandle.Alloc accepts null, so the handle exists before any target is set.
        IntPtr value = (IntPtr)GCHandle.Alloc(null);
        *(int*)e = (int)value.ToPointer();
        return e;
    }

    /// <summary>
    /// Reuses the handle in the first field and replaces only its target.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static GcHandleBox* SetHandleMessage(GcHandleBox* e, string message)
    {
        GCHandle handle = (GCHandle)(IntPtr)(*(int*)e);
        handle.Target = message;
        return e;
    }

    [DebuggerStepThrough]
    internal unsafe static ValueType GetOwnerValueType()
    {
        if (lockHandle != null)
        {
            IntPtr pvHandle = (IntPtr)lockHandle;
            return GCHandle.FromIntPtr(pvHandle);
        }
        return null;
    }

    /// <summary>
    /// Depends on GetOwnerObject; the lock helpers below act only when this is true.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasOwnerObject()
    {
        return GetOwnerObject() != null;
    }

    /// <summary>
    /// The owner object is created only when none exists; the depth is set to 0 at that point and
    /// then incremented. The first call therefore leaves a depth of 1, and each nested call adds
    /// one.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void EnsureOwnerObject()
    {
        if (!HasOwnerObject())
        {
            object obj = new object();
            lockHandle = null;
            SetOwnerObject(obj);
            lockDepth = 0;
        }
        lockDepth++;
    }

    /// <summary>
    /// Returns false without locking when there is no owner. Otherwise Monitor.Enter blocks until
    /// the lock is free.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterOwnerLock()
    {
        bool result = false;
        if (HasOwnerObject())
        {
            Monitor.Enter(GetOwnerObject());
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Monitor.Exit throws SynchronizationLockException if the calling thread does not hold the
    /// lock, so this must pair with TryEnterOwnerLock on the same thread.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitOwnerLock()
    {
        bool result = false;
        if (HasOwnerObject())
        {
            Monitor.Exit(GetOwnerObject());
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Raises the depth count through EnsureOwnerObject, so each call must be matched by one
    /// DecrementLockDepth.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureAndCheckOwner()
    {
        EnsureOwnerObject();
        return HasOwnerObject();
    }

    /// <summary>
    /// Frees the owner object when the count returns to zero, for example after two ensures and two
    /// decrements.
    /// </summary>
    [DebuggerStepThrough]
    internal static void DecrementLockDepth()
    {
        lockDepth--;
        if (lockDepth == 0)
        {
            FreeOwnerObject();
        }
    }

    /// <summary>
    /// Returns 1 after setting up the list and 0 when no owner object exists.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        if (EnsureAndCheckOwner())
        {
            // Allocates 128 bytes of unmanaged memory for 32 four-byte entries; memory from
            // AllocHGlobal is released with FreeHGlobal.
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            // Only the encoded pointer is stored. End starts equal to begin, so no entries exist
            // at first.
            __onexitbegin_m = _encode_pointer(intPtr.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup for the app-domain list, but it returns 1 even when no owner object exists and
    /// nothing was allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        if (EnsureAndCheckOwner())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = _encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Resolves through a type defined in this module, so the handle is for this module and not for
    /// the caller's.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer value as a metadata token, keeping only its low 32 bits. The token is
    /// resolved to a method in this module and that method's native entry point is returned as a
    /// function pointer.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
