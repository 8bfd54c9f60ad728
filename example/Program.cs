// The start: starts the server stand-in, builds the scenes, loads Splash and reads the player's
// commands, one a line.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        using var server = Server.GameServer.Start();
        SceneTable.ServerUrl = server.Url;
        var host = new Host();
        host.Start();
        Console.WriteLine("scene: " + Engine.ActiveScene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!host.Command(line)) break;
            }
            catch (ArgumentException e) { Console.WriteLine(e.Message); }
            Console.WriteLine("scene: " + Engine.ActiveScene);
        }
    }
}
