// Starts the game: the first frame, then one key name a line from standard input
// (left, right, up, down, return, escape, r; an empty line presses nothing).
using System;

Scene.Build();
Console.WriteLine(Scene.Describe());
string key;
while ((key = Console.ReadLine()) != null)
{
    Scene.Step(key.Trim());
    Console.WriteLine("> " + key.Trim() + "\n" + Scene.Describe());
}
