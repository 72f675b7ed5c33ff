using System;
using System.Collections.Generic;
using System.Linq;
using PMod.Debug;

namespace PMod.Console
{
  // the mod's console
  public class PModConsole : SingletonMonoBehaviour<PModConsole>
  {
    public bool active = false;

    // commands by name, added by the rest of the mod
    public Dictionary<string, Action<string[]>> commands = new Dictionary<string, Action<string[]>>();

    public void ToggleActive() {
      active = !active;
    }

    // the first word names the command, the rest are its arguments
    public void ExecuteString(string text) {
      string[] words = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
      if (words.Length == 0)
      {
        return;
      }
      Action<string[]> command;
      if (!commands.TryGetValue(words[0], out command))
      {
        DebugUtil.DebugLog($"unknown command: {words[0]}");
        return;
      }
      command(words.Skip(1).ToArray());
    }
  }
}
