using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Xunit;

// A second Player in its own process, against the same server stand-in (GAME_SERVER is handed
// on), typed to through its input while the test's own Player runs.
public sealed class Peer : IDisposable
{
    readonly Process process;
    readonly StringBuilder output = new StringBuilder();

    public Peer(string uid)
    {
        ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe") + "\"");
        info.UseShellExecute = false;
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        info.EnvironmentVariables["QUICK_UID"] = uid;
        process = Process.Start(info);
        process.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
        process.ErrorDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
    }

    public string Output { get { lock (output) return output.ToString(); } }

    public void Type(params string[] lines)
    {
        foreach (string line in lines) process.StandardInput.WriteLine(line);
        process.StandardInput.Flush();
    }

    // Runs the test's Player until the peer has printed the text the given number of times;
    // returns what the test's Player printed meanwhile.
    public string WaitFor(Play play, string text, int times = 1)
    {
        string printed = "";
        for (int i = 0; i < 300; i++)
        {
            if (Count(text) >= times) return printed;
            printed += play.Run("wait 0.1");
        }
        Assert.True(false, "the peer did not print \"" + text + "\":\n" + Output);
        return printed;
    }

    public int Count(string text)
    {
        string all = Output;
        int n = 0;
        for (int at = all.IndexOf(text); at >= 0; at = all.IndexOf(text, at + text.Length)) n++;
        return n;
    }

    public void Dispose()
    {
        process.StandardInput.Close();
        if (!process.WaitForExit(10000)) process.Kill();
    }
}
