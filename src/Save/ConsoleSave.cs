using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PMod.Save
{
  // a macro: console text run when its key goes down
  public class MacroData
  {
    public KeyCode key;
    public string macro;
    public bool active = true;
  }

  // the console's saved data, read from PMod/console.json under the working folder
  public class ConsoleSave
  {
    public static ConsoleSave Instance = ModFiles.Read<ConsoleSave>("console.json");

    public List<MacroData> macros = new List<MacroData>();

    public List<MacroData> GetAllActiveMacros() {
      return macros.Where(data => data.active).ToList();
    }
  }
}
