namespace PMod.Debug
{
  // debug settings, read from PMod/debug.json under the working folder when it is there
  public class DebugConfig
  {
    public static DebugConfig settings = ModFiles.Read<DebugConfig>("debug.json");

    public bool logModEvents = false;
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
