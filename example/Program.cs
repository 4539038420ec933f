using System;
internal static class Program
{
    private static void Main()
    {
        Console.WriteLine(Module1.exitRegistered);
    }
}
