/*
 * Holds a managed object through a GCHandle packed into a 4-byte int. CopyFrom duplicates the
 * handle, and Free releases it and resets the int.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[DebugInfoInPDB]
[MiscellaneousBits(65)]
internal struct GcHandleCell
{
	public unsafe static void CopyFrom(GcHandleCell* target, GcHandleCell* source)
	{
		// The source handle is only read. The target gets a new handle to the same object, so both
		// structs must later go through Free.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)source));
		*(int*)target = GCHandle.ToIntPtr(GCHandle.Alloc(handle.Target)).ToInt32();
	}
	public unsafe static void Free(GcHandleCell* target)
	{
		int* intPtr = (int*)target;
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*intPtr));
		handle.Free();
		*intPtr = 0;
	}
}
