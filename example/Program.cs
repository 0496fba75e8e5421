using System;
using UnityEngine;

/// <summary>
/// The start: loads the game's scene as the engine would, then reads the player's commands from
/// standard input until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.WriteLine(Player.Help);
        Scene.Load();
        Player.Wait(Player.FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Player.Run(line);
            }
            catch (FormatException)
            {
                Console.WriteLine(Player.Help);
            }
        }
        Engine.Quit();
    }
}
