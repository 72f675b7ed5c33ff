using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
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
    public static ConsoleSave Instance = Load();

    public List<MacroData> macros = new List<MacroData>();

    private static ConsoleSave Load() {
      string path = Path.Combine("PMod", "console.json");
      if (!File.Exists(path))
      {
        return new ConsoleSave();
      }
      return JsonConvert.DeserializeObject<ConsoleSave>(File.ReadAllText(path));
    }

    public List<MacroData> GetAllActiveMacros() {
      return macros.Where(data => data.active).ToList();
    }
  }
}
