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
        // A remembered sign-in skips the Login scene, whose setting points the app at the server:
        // the host points it at this start's server.
        if (PlayerPrefs.HasKey("Server")) PlayerPrefs.SetString("Server", server.Url);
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
