using System;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. Loads the splash scene, then runs the commands read from
/// standard input (see Commands) until quit or the end of input, which quits too.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Scenes/Splash");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Commands.Run(line))
            {
                return;
            }
        }
        Commands.Run("quit");
    }
}
