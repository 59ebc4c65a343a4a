// The start: builds the scene, runs its first frame, then plays the lines typed on standard input.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        SceneBuilder.Build();
        EngineHost.Frame(EngineHost.FrameTime);

        string line;
        while ((line = Console.ReadLine()) != null)
            Player.Run(line);
    }
}
