using System;
using UnityEngine;

/// <summary>
/// The console host: loads the scene named on the command line ("Menu" by default), then reads one
/// command a line until quit, the end of input, or the game quitting.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        var host = new Host(Console.Out);
        host.Start(args.Length > 0 ? args[0] : "Menu");
        string line;
        while (!World.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            host.Run(line);
        }
    }
}
