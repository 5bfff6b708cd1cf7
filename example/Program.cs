// The start: builds the scene, then runs one typed command a line until the end of input or Application.Quit.
using System;
using UnityEngine;

Console.Write(Game.Build());
string line;
// Stops at end of input or once Application.Quit has run.
while (!Application.quit && (line = Console.ReadLine()) != null)
    Console.Write(Game.Do(line));
