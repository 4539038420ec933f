/*
 * Eight-byte native value type whose only shown operation, Release, passes its pointer to
 * Module1.ReleaseResourceId.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[MiscellaneousBits(64)]
[NativeCppClass]
[DebugInfoInPDB]
internal struct ResourceId
{
	public unsafe static void Release(ResourceId* target)
	{
		Module1.ReleaseResourceId(target);
	}
}
