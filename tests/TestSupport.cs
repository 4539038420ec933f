using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the tests hand to Module1 as Revit's native side would.
internal static unsafe class Revit
{
    // What the stand-ins print while the action runs.
    internal static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally so that a failing assert inside the action does not leave later
            // tests writing into this buffer.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // A Revit string, made as Revit makes the strings it passes.
    internal static AString* Text(string text)
    {
        AString* value = (AString*)Module1.AllocateMemory(4);
        Module1.InitializeString(value);
        // Pinned so the characters cannot move while AssignString reads them.
        fixed (char* chars = text)
        {
            Module1.AssignString(value, chars);
        }
        return value;
    }

    // A native object of Revit's side, zeroed.
    internal static T* New<T>(uint size) where T : unmanaged
    {
        return (T*)Module1.AllocateMemory(size);
    }
}
