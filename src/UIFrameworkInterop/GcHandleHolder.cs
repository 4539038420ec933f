/*
 * Lets a native 4-byte slot reference a managed object by storing a GCHandle's IntPtr value as an
 * int. Copies and releases go through GCHandle.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
internal struct GcHandleHolder
{
	public unsafe static void CopyFrom(GcHandleHolder* target, GcHandleHolder* source)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)source));
		*(int*)target = GCHandle.ToIntPtr(GCHandle.Alloc(handle.Target)).ToInt32();
	}
	public unsafe static void Free(GcHandleHolder* target)
	{
		int* intPtr = (int*)target;
		// Once zeroed, the slot cannot be freed again, because FromIntPtr rejects a zero value
		// with InvalidOperationException.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*intPtr));
		handle.Free();
		*intPtr = 0;
	}
}
