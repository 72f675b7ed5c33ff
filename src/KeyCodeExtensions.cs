using UnityEngine;

namespace PMod
{
  public static class KeyCodeExtensions
  {
    public static bool GetKeyDown(this KeyCode key) {
      return Input.GetKeyDown(key);
    }

    // mouse and joystick buttons are extended keys
    public static bool IsExtendedKeyCode(this KeyCode key) {
      return key >= KeyCode.Mouse0;
    }
  }
}
