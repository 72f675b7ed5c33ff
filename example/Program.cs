// plays the game's part: sets the level, loads the mod, then plays one frame for each line of
// standard input with the keys named on it held down
using System;
using PMod;
using PMod.Console;
using UnityEngine;

for (int i = 0; i < args.Length; i++)
{
  if (args[i] == "--category")
  {
    Level.category = args[++i];
  }
  else if (args[i] == "--physics")
  {
    Level.hasPhysics = true;
  }
}
PModLoader.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
  string[] names = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
  Input.Frame(Array.ConvertAll(names, Enum.Parse<KeyCode>));
  Console.WriteLine($"[{line}] console {(PModConsole.Instance.active ? "open" : "closed")}");
}
