/*
 * Runs Example.exe under mono from the test assembly's folder, feeds it a script of calls on
 * standard input, and checks that bad lines get error answers while the run still ends with exit
 * code 0. Input is closed first so the example meets end of input, and output is read to the end
 * before WaitForExit so a full pipe cannot stall the child.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class ExampleTests
{
    // The example as a user runs it: each line gets its answer and the example goes on to the next.
    [Fact]
    public void EachLineIsAnsweredAndTheHeldCarrierIsTheOneFreed()
    {
        ProcessStartInfo start = new ProcessStartInfo("mono", "Example.exe")
        {
            WorkingDirectory = Path.GetDirectoryName(typeof(ExampleTests).Assembly.Location),
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        using (Process example = Process.Start(start))
        {
            example.StandardInput.Write("raise HelpClicked IsChmFile=1 Topic=walls\nraise HelpClicked Colour=red\nraise ToolbarItemClicked PaletteIndex=x\ncurrentDocumentUIType x\n" +
                "InitializeInfoCenter\nraise PaletteClosed SearchOptions\nCreateRibbonItemHandle R\nGcHandleHolder.Free\nGetRibbonItemTarget\n");
            example.StandardInput.Close();
            // Carriage returns are dropped so the "\n" separators in the expected text match
            // whatever line endings the child writes.
            string output = example.StandardOutput.ReadToEnd().Replace("\r", "");
            example.WaitForExit();
            Assert.Equal(0, example.ExitCode);
            // Each expected error text stops at the opening parenthesis, so whatever detail is
            // printed after it is not pinned.
            Assert.Contains("Revit is ready: one call a line\nraised HelpClicked\nraise: no such property Colour\nraise: bad argument (", output);
            Assert.Contains("\ncurrentDocumentUIType: bad argument (", output);
            Assert.Contains("\nPaletteClosed threw InvalidCastException: ", output);
            Assert.Contains("\nGcHandleHolder.Free -> done\nGetRibbonItemTarget threw InvalidOperationException: ", output);
        }
    }
}
