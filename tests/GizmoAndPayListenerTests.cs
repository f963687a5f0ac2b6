/*
 * Checks two components through the Play driver's command scripts. One test adds Gizmo objects,
 * links one to another and compares the text the gizmos command prints. The other two wake
 * PayListener, feed it log-in and payment result strings, and read back the user id, the payment
 * callbacks and the order numbers it writes to the console. The payment tests destroy the listener
 * at the end because, as the second test expects, it stays alive across scene loads. The console
 * is redirected only around the payment calls and restored in a finally block, so a failing call
 * cannot leave output going into the StringWriter.
 */
using System;
using System.IO;
using System.Threading;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The editor gizmo and the billing plugin's receiver, run from the Player.
public class GizmoAndPayListenerTests
{
    [Fact]
    public void GizmoDrawsItsSphereAndALineOnlyToATarget()
    {
        // With no target the expected output is one white wire sphere at the origin, with the
        // radius set here, and no line at all.
        string alone = Play.Lines("add Gizmo", "set Gizmo.to null", "set Gizmo.radius 0.5", "gizmos");
        Assert.Contains("Gizmos: wire sphere at (0.0, 0.0, 0.0) radius 0.5 RGBA(1.000, 1.000, 1.000, 1.000)", alone);
        Assert.DoesNotContain("line", alone);

        // Gizmo#1 and Gizmo#2 are the two objects added just before; only #1 aims at #2, so
        // exactly one red line is expected between the two spheres, each at the 0.1 radius left
        // unset here.
        string aimed = Play.Lines("add Gizmo", "add Gizmo", "set Gizmo#1.transform.position 1,0,0",
            "set Gizmo#2.transform.position 4,5,0", "set Gizmo#1.to Gizmo#2", "set Gizmo#2.to null", "gizmos");
        // EndsWith rather than Equal, so anything printed before the gizmos command is ignored,
        // while the order sphere, line, sphere is part of what is checked.
        Assert.EndsWith("Gizmos: wire sphere at (1.0, 0.0, 0.0) radius 0.1 RGBA(1.000, 1.000, 1.000, 1.000)\n" +
            "Gizmos: line from (1.0, 0.0, 0.0) to (4.0, 5.0, 0.0) RGBA(1.000, 0.000, 0.000, 1.000)\n" +
            "Gizmos: wire sphere at (4.0, 5.0, 0.0) radius 0.1 RGBA(1.000, 1.000, 1.000, 1.000)\n", aimed);
    }

    [Fact]
    public void PayListenerLogsInAndHandsThePaymentOutcomeToTheLastPayer()
    {
        // The log-in scene's listener, the last woken; earlier scenes' ones are kept across loads.
        Play play = new Play();
        // Only this first wait's log is kept, because the ExArgument line checked below is
        // expected during start-up.
        string log = play.Run("wait 0.1");
        // Naming by the count picks the highest-numbered PayListener, which is the one woken last.
        string last = "PayListener#" + UnityEngine.Object.FindObjectsOfType<PayListener>().Length;
        // The part before the bar is the user id: the call ending in 1 sets it, and the one ending
        // in 0 must leave it at first.
        play.Run("click " + last + " LoginResult first|1", "click " + last + " LoginResult ignored|0");
        Assert.Matches(new Regex(@"ExArgument : \d{16}\n"), log);
        PayListener listener = PayListener.instance;
        Assert.Equal("first", listener.cmccUserId);
        // A status of 2 also replaces the id, unlike the 0 above.
        listener.LoginResult("second|2");
        Assert.Equal("second", listener.cmccUserId);

        // Kept across scene loads once started.
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        // One frame after LoadScene lets the load take effect before the listener is checked.
        Host.Frame(0.1f);
        Assert.True(listener != null && listener.gameObject.activeInHierarchy);

        string replaced = null, outcome = null;
        // Only the last Pay's callback is kept: A's is replaced by B's, so replaced stays null
        // even after results arrive.
        listener.Pay("A", ok => replaced = "A" + ok);
        listener.Pay("B", ok => outcome = "B" + ok);
        // The digit after the bar picks the outcome, 1 giving true and 0 false. The same callback
        // runs again for the second result. A string with no bar changes nothing, so outcome keeps
        // BFalse.
        listener.PayResult("order|1");
        Assert.Null(replaced);
        Assert.Equal("BTrue", outcome);
        listener.PayResult("order|0");
        Assert.Equal("BFalse", outcome);
        listener.PayResult("garbled");
        Assert.Equal("BFalse", outcome);
        // DestroyImmediate removes the listener that survives scene loads, so it does not outlive
        // this test.
        UnityEngine.Object.DestroyImmediate(listener.gameObject);
    }

    [Fact]
    public void PayListenerOrderNumbersAreSixteenDigits()
    {
        // One PayListener is added, and the static instance then refers to it.
        Play.Lines("add PayListener");
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Pay prints its order number, so redirecting Console.Out captures each number in log.
        Console.SetOut(log);
        try
        {
            // The number comes from the clock's milliseconds: a spread of them, some of which overflow.
            for (int i = 0; i < 20; i++)
            {
                // The callback is null because only the printed order number is checked.
                PayListener.instance.Pay("30000", null);
                // Twenty calls 7 ms apart span about 140 ms, so the numbers come from many
                // different millisecond readings.
                Thread.Sleep(7);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        UnityEngine.Object.DestroyImmediate(PayListener.instance.gameObject);
        // \S+ takes everything after "orderNo : " up to whitespace, so a sign or any extra
        // characters would fail the anchored sixteen-digit match below.
        MatchCollection orders = Regex.Matches(log.ToString(), @"orderNo : (\S+)");
        Assert.Equal(20, orders.Count);
        foreach (Match m in orders) Assert.Matches(@"^\d{16}$", m.Groups[1].Value);
    }
}
