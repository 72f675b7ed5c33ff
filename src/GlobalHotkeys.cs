/*
 * Polls the keyboard once per frame and fires at most one binding. Saved console macros are
 * checked first and run their command string through the console. After them comes the fixed
 * hotkey list, which binds backquote and Ctrl+Shift+F to toggling the console. The service
 * singletons are captured in field initializers when the object is constructed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PMod.Console;
using PMod.Gameplay;
using PMod.Save;
using PMod.Simulation;
using PMod.Debug;

namespace PMod
{
  /// <summary>
  /// A single key binding: the key must go down this frame while each modifier flagged true is held
  /// on either side.
  /// </summary>
  internal class HotkeyAction
  {
    public KeyCode key;
    public System.Action action;
    public bool ctrl = false;
    public bool shift = false;
    public bool alt = false;

    public bool IsDown() {
      // Modifiers left false are not checked, so the backquote binding also fires while Ctrl or
      // Shift is held.
      return Input.GetKeyDown(key) &&
          (!ctrl || Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)) &&
          (!shift || Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) &&
          (!alt || Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt));
    }

    public void Invoke() {
      action.Invoke();
    }
  }

  // global hotkeys regardless of game scenes
  // game scene specific hotkeys should go in the Hotkeys MonoBehaviour
  internal class PModGlobalHotkeys : SingletonMonoBehaviour<PModGlobalHotkeys>
  {
    private EventBus eventBus = EventBus.Instance;
    private DebugGlobalHotkeys debugGlobalHotkeys = DebugGlobalHotkeys.Instance;
    private DebugOverlay debugOverlay = DebugOverlay.Instance;
    private GeometryViewer geometryViewer = GeometryViewer.Instance;
    private PModConsole console = PModConsole.Instance;
    private ConsoleSave hotkeyMacrosSave = ConsoleSave.Instance;
    private PModGameplay gameplay = PModGameplay.Instance;

    public List<HotkeyAction> hotkeyActions;

    public PModGlobalHotkeys() {
      hotkeyActions = new List<HotkeyAction>() {
        new HotkeyAction() {
          key = KeyCode.BackQuote,
          action=console.ToggleActive
        },
        new HotkeyAction() {
          key = KeyCode.F,
          ctrl=true,
          shift=true,
          action=console.ToggleActive
        }
      };
    }

    public void Update() {
      foreach (MacroData data in hotkeyMacrosSave.GetAllActiveMacros())
      {
        if (data.key.GetKeyDown())
        {
          // if the current level doesn't have physics
          // (and extended key code is needed) then continue
          bool canUseExtendedKeys = gameplay.ArePhysicsActive() && gameplay.IsEndlessCategoryActive();
          // Macros bound to extended key codes run only while physics is active and the endless
          // category is active. Otherwise the macro is skipped and the scan continues to later
          // macros.
          if (data.key.IsExtendedKeyCode() && !canUseExtendedKeys)
          {
            continue;
          }

          console.ExecuteString(data.macro);
          // Returning after the first matching macro stops the hotkey list from also firing this
          // frame, so a macro on the same key wins over a built-in hotkey.
          return;
        }
      }

      // Only the first binding in list order fires per frame, even if several match.
      foreach (HotkeyAction hotkeyAction in hotkeyActions)
      {
        if (hotkeyAction.IsDown())
        {
          hotkeyAction.Invoke();
          return;
        }
      }
    }
  }
}
