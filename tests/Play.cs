using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs typed lines through the Player, as its Main does but without the real-time clock, and
// returns what was printed.
public static class Play
{
    public static string Lines(params string[] lines)
    {
        Host.Reset();
        Player player = new Player();
        player.Start();
        foreach (string line in lines) player.Type(line);
        player.Type("quit");
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            for (int frame = 0; !player.quit; frame++)
            {
                Assert.True(frame < 100000, "the Player did not reach quit");
                player.Step();
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
