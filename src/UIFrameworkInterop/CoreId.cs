/*
 * Four-byte native value type whose CopyFrom duplicates the source by writing its single int
 * straight into the target.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[MiscellaneousBits(64)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct CoreId
{
	public unsafe static void CopyFrom(CoreId* target, CoreId* source)
	{
		*(int*)target = *(int*)source;
	}
}
