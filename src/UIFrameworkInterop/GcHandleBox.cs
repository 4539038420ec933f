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
		int* intPtr = (int*)target;
		GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*((int*)source)));
		*intPtr = GCHandle.ToIntPtr(GCHandle.Alloc(gCHandle.Target)).ToInt32();
	}
	public unsafe static void Free(GcHandleBox* target)
	{
		int* intPtr = (int*)target;
		GCHandle gCHandle = GCHandle.FromIntPtr(new IntPtr(*intPtr));
		gCHandle.Free();
		*intPtr = 0;
	}
}
