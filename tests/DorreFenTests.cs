/*
 * Checks the logger's console output. Capture swaps Console.Out for a fresh StringWriter, and
 * AssertWrites checks each level's plain and exception overloads for the level, class name,
 * bracketed user, message and exception text. The config test edits DorreFen.dll.config, calls
 * Init, then restores both.
 */
using System;
using System.IO;
using Xunit;

// One class, so the tests do not run in parallel over the console and the current directory.
public class DorreFenTests
{
    readonly DorreFen.DorreFen log = DorreFen.DorreFen.getDorreFen(typeof(DorreFenTests));

    static string Capture(Action write)
    {
        var output = new StringWriter();
        // Console.Out is not restored, but each Capture installs a new writer, so only text
        // written during write() is returned.
        Console.SetOut(output);
        write();
        return output.ToString();
    }

    // Each call names its own user, so a method that leaves log_user unset shows the one before.
    static void AssertWrites(string level, Action<string, string> write, Action<string, string, Exception> writeException)
    {
        Assert.Contains($"{level} DorreFenTests [{level}-user] hello", Capture(() => write($"{level}-user", "hello")));
        var line = Capture(() => writeException($"{level}-ex", "hello", new Exception("boom")));
        Assert.Contains($"{level} DorreFenTests [{level}-ex] hello", line);
        Assert.Contains("System.Exception: boom", line);
    }

    [Fact]
    public void InfoWritesTheUserAndMessageWithOrWithoutException() => AssertWrites("INFO", log.Info, log.Info);

    [Fact]
    public void DebugWarnErrorFatalWriteAtTheirOwnLevel()
    {
        AssertWrites("DEBUG", log.Debug, log.Debug);
        AssertWrites("WARN", log.Warn, log.Warn);
        AssertWrites("ERROR", log.Error, log.Error);
        AssertWrites("FATAL", log.Fatal, log.Fatal);
    }

    [Fact]
    public void InitLoadsTheChangedConfigAgain()
    {
        var shipped = File.ReadAllText("DorreFen.dll.config");
        try
        {
            // Prefixing every %level makes a reload visible: INFO becomes RELOADED INFO.
            File.WriteAllText("DorreFen.dll.config", shipped.Replace("%level", "RELOADED %level"));
            DorreFen.DorreFen.Init();
            Assert.Contains("RELOADED INFO", Capture(() => log.Info("bob", "hello")));
        }
        finally
        {
            // Restoring the file and calling Init again even on failure keeps the original format
            // for the other tests.
            File.WriteAllText("DorreFen.dll.config", shipped);
            DorreFen.DorreFen.Init();
        }
    }
}
