using System.IO;
using Newtonsoft.Json;

namespace PMod.Debug
{
  // debug settings, read from PMod/debug.json under the working folder when it is there
  public class DebugConfig
  {
    public static DebugConfig settings = Load();

    public bool logModEvents = false;

    private static DebugConfig Load() {
      string path = Path.Combine("PMod", "debug.json");
      if (!File.Exists(path))
      {
        return new DebugConfig();
      }
      return JsonConvert.DeserializeObject<DebugConfig>(File.ReadAllText(path));
    }
  }

  public static class DebugUtil
  {
    public static void DebugLog(string message) {
      UnityEngine.Debug.Log(message);
    }
  }

  public class DebugGlobalHotkeys : SingletonMonoBehaviour<DebugGlobalHotkeys>
  {
  }

  public class DebugOverlay : SingletonMonoBehaviour<DebugOverlay>
  {
  }
}
