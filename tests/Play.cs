using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in is one per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the Player from its start, as its Main does but on a faster clock: Run types lines,
// runs frames until they are done, and returns what was printed.
public class Play
{
    public readonly Player player = new Player();

    // Real milliseconds a frame: time for the network; games alone need none.
    public int frameSleep = 20;

    public Play()
    {
        Host.Reset();
        player.Start();
    }

    public static string Lines(params string[] lines)
    {
        return new Play().Run(lines);
    }

    public string Run(params string[] lines)
    {
        foreach (string line in lines) player.Type(line);
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            int frame = 0;
            do
            {
                Assert.True(frame++ < 100000, "the Player did not finish the lines");
                player.Step();
                Thread.Sleep(frameSleep);
            }
            while (!player.quit && !player.Idle);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString().Replace("\r", "");
    }
}
