// The host: loads Main.scene, runs frames in real time, and reads the user's commands, one a line:
// click PATH, wait SECONDS, show, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // The scene path is built from the folder holding the program's own files, so the working
        // directory does not matter.
        Engine.Play(Path.Combine(AppContext.BaseDirectory, "Main.scene"));
        BlockingCollection<string> commands = new BlockingCollection<string>();
        // Console.ReadLine blocks, so a background thread queues the lines and the frame loop
        // never waits for input; the end of input queues quit.
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;) commands.Add(line);
            commands.Add("quit");
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double last = 0, waitUntil = 0;
        while (true)
        {
            Thread.Sleep(16);
            double now = clock.Elapsed.TotalSeconds;
            // Each delta is the real time since the last step, so a slow frame gives a larger
            // step.
            Engine.Step((float)(now - last));
            last = now;
            // During a wait, frames still step but commands stay queued: "wait 1.5" at 2 s holds
            // them until 3.5 s.
            if (now < waitUntil || !commands.TryTake(out string command)) continue;
            // A count of 2 keeps spaces inside the path: "click A B" gives "click" and "A B".
            string[] words = command.Trim().Split(' ', 2);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                case "click":
                    if (!Engine.Click(argument)) Console.WriteLine("no active object at " + argument);
                    break;
                case "wait":
                    // The invariant culture makes "." the decimal point on every machine.
                    waitUntil = now + double.Parse(argument, CultureInfo.InvariantCulture);
                    break;
                case "show":
                    Console.WriteLine("----- screen -----");
                    Console.Write(Engine.Show());
                    Console.WriteLine("------------------");
                    break;
                case "quit":
                    return;
                case "":
                    break;
                default:
                    Console.WriteLine("commands: click PATH, wait SECONDS, show, quit");
                    break;
            }
        }
    }
}
