/*
 * Four-byte native value type whose CopyFrom copies the source's single int into the target, so
 * both then hold identical bits.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[NativeCppClass]
internal struct ACommand
{
	public unsafe static void CopyFrom(ACommand* target, ACommand* source)
	{
		*(int*)target = *(int*)source;
	}
	public unsafe static void Release(ACommand* target)
	{
	}
}
