/*
 * Declares the keys and payload types the EventBus works with: each enum holds one value naming
 * one event, and the classes, all empty, are payloads passed with them, so in the tests
 * STRING_EMITTED carries a StringEventData and VOID_EMITTED is emitted with none.
 */
namespace PMod
{
  // the event types of the EventBus, one event each
  public enum VOID_EVENT { VOID_EMITTED }
  public enum STARTS_MOVER_EVENT { STARTS_MOVER_STARTED }
  public enum PLANET_CHANGE_EVENT { PLANET_CHANGED }
  public enum EARCH_OBJECT_EVENT { EARCH_OBJECT_CREATED }
  public enum RUN_ID_EVENT { RUN_ID_CHANGED }
  public enum PROP_EVENT { PROP_ATTACHED }
  public enum ANALOG_INPUT_EVENT { ANALOG_INPUT_CHANGED }
  public enum TRIGGER_INPUT_EVENT { TRIGGER_INPUT_CHANGED }
  public enum MOD_OPTIONS_EVENT { MOD_OPTIONS_SAVED }
  public enum PAUSE_MENU_EVENT { PAUSE_MENU_OPENED }
  public enum STRING_EVENT { STRING_EMITTED }
  public enum ENV_EVENT { ENV_CHANGED }

  // the mod's payloads
  public class PlanetChangeEventData
  {
  }

  public class StringEventData
  {
  }

  public class EnvEventData
  {
  }
}

namespace PMod.Save
{
  public class ModOptionsSaveData
  {
  }
}

namespace PMod.Recording
{
  public class RunID
  {
  }

  public class AnalogInput
  {
  }

  public class TriggerInput
  {
  }
}
