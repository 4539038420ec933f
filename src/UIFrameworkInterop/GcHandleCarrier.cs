/*
 * Stores a GCHandle as an int so native memory can refer to a managed object. CopyFrom and Free
 * together manage the lifetime of each stored handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
internal struct GcHandleCarrier
{
	public unsafe static void CopyFrom(GcHandleCarrier* target, GcHandleCarrier* source)
	{
		// CopyFrom allocates a fresh handle rather than copying the int, so freeing one copy
		// leaves the other's handle valid.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)source));
		*(int*)target = GCHandle.ToIntPtr(GCHandle.Alloc(handle.Target)).ToInt32();
	}
	public unsafe static void Free(GcHandleCarrier* target)
	{
		int* intPtr = (int*)target;
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*intPtr));
		handle.Free();
		*intPtr = 0;
	}
}
