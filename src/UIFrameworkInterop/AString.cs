/*
 * Four-byte native value type whose copying and destruction are both handed to Module1, through
 * ConcatStrings with target and source, and through ClearString.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[MiscellaneousBits(64)]
[DebugInfoInPDB]
[NativeCppClass]
internal struct AString
{
	public unsafe static void CopyFrom(AString* target, AString* source)
	{
		Module1.ConcatStrings(target, source);
	}
	public unsafe static void Destroy(AString* target)
	{
		Module1.ClearString(target);
	}
}
