/*
 * Runs the SonarBadMaker entry point in-process, captures standard error, and checks three cases:
 * with one path it writes 1000 bytes whose eight 125-byte blocks XOR to the letters of "CheckSum",
 * with two arguments it prints usage and writes nothing, and with an unwritable path it reports
 * that path.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class ProgramTests
{
    static string Run(params string[] args)
    {
        var error = new StringWriter();
        Console.SetError(error);
        // Wrapping args in an object array passes it as the single string[] parameter.
        Assembly.Load("SonarBadMaker").EntryPoint.Invoke(null, new object[] { args });
        return error.ToString();
    }

    [Fact]
    public void WritesEightBlocksWhoseXorSpellsTheKeyword()
    {
        string file = Path.GetTempFileName();
        Assert.Equal("", Run(file));
        byte[] bytes = File.ReadAllBytes(file);
        Assert.Equal(1000, bytes.Length);
        for (int block = 0; block < 8; block++)
        {
            byte xor = 0;
            // Block 7, for example, covers bytes 875 through 999.
            for (int i = 0; i < 125; i++) xor ^= bytes[block * 125 + i];
            Assert.Equal((byte)"CheckSum"[block], xor);
        }
    }

    [Fact]
    public void PrintsUsageAndWritesNothingWithoutOneArgument()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Assert.StartsWith("Usage:", Run(file, file));
        Assert.False(File.Exists(file));
    }

    [Fact]
    public void PrintsTheMessageWhenTheFileCannotBeWritten()
    {
        // The fresh GUID directory does not exist, so the write fails.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "out.bin");
        Assert.Contains(file, Run(file));
    }
}
