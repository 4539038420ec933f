/*
 * Keeps a managed object reachable from native memory by storing a GCHandle as a 4-byte int. Each
 * copy gets its own handle, so each one must be freed once.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[MiscellaneousBits(65)]
[DebugInfoInPDB]
[NativeCppClass]
internal struct GcHandleBox
{
	public unsafe static void CopyFrom(GcHandleBox* target, GcHandleBox* source)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)source));
		*(int*)target = GCHandle.ToIntPtr(GCHandle.Alloc(handle.Target)).ToInt32();
	}
	public unsafe static void Free(GcHandleBox* target)
	{
		int* intPtr = (int*)target;
		// Free zeroes the slot afterwards, so a second Free passes zero to FromIntPtr, which
		// throws InvalidOperationException.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*intPtr));
		handle.Free();
		*intPtr = 0;
	}
}
