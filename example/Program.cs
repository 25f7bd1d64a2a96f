// The start: the engine's part of running the game, fed typed lines on standard input.
using System;
using UnityEngine;

Scenes.Start();
string line;
while (Application.isPlaying && (line = Console.ReadLine()) != null)
{
    Console.WriteLine(Scenes.Run(line));
}
