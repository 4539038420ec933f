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
		int* intPtr = (int*)target;
		GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*((int*)source)));
		*intPtr = GCHandle.ToIntPtr(GCHandle.Alloc(gCHandle.Target)).ToInt32();
	}
	public unsafe static void Free(GcHandleCell* target)
	{
		int* intPtr = (int*)target;
		GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*intPtr));
		gCHandle.Free();
		*intPtr = 0;
	}
}
