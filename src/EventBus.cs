/*
 * Routes typed events from emitters to registered callbacks. Each event category has an enum of
 * event kinds and a payload type, and EventBus holds one EventBusHandlers per category. The public
 * On overloads register a labelled, prioritised callback under one enum value, and the matching
 * Emit overload runs every callback registered under that value. Handlers are sorted by descending
 * priority when they are added, so Emit only walks the list in order. A handler that throws is
 * logged and skipped, and the remaining handlers still run.
 */
using System;
using System.Collections.Generic;
using PMod.Save;
using PMod.Debug;
using PMod.Recording;

namespace PMod
{
  // general purpose event bus
  // event emitters will call all associated handlers
  public class EventBus : SingletonMonoBehaviour<EventBus>
  {
    // a wrapper to define how an event is handled (priority, handler label, the event callback)
    private class Handler<T> : IComparable<Handler<T>>
    {
      public string label;
      public int priority;
      public Action<T> action;

      public Handler(string label, Action<T> action, int priority) {
        this.label = label;
        this.action = action;
        this.priority = priority;
      }

      public void Call(T payload) {
        action(payload);
      }

      /// <summary>
      /// Reversed subtraction gives descending order. With priorities 10 and 5, comparing the 5
      /// handler to the 10 handler returns 10 - 5 = 5, which places the 5 handler after the 10 one.
      /// </summary>
      public int CompareTo(Handler<T> other) {
        return other.priority - priority;
      }
    }

    // handlers for a type of event
    private class EventBusHandlers<E, T>
    {
      // all of the defined handlers for an event
      private Dictionary<E, List<Handler<T>>> handlers = new Dictionary<E, List<Handler<T>>>();

      // add a handler to an event type
      public void AddHandler(E eventType, string label, int priority, Action<T> action)
      {
        // An event kind gets its list on its first registration. Emitting or removing for a kind
        // that never had a handler finds no key and does nothing.
        if (!handlers.ContainsKey(eventType)) 
        {
          handlers.Add(eventType, new List<Handler<T>>());
        }
        List<Handler<T>> handlerList = handlers[eventType];
        handlerList.Add(new Handler<T>(label, action, priority));
        // Re-sorting after every add keeps the list in descending priority, which Emit relies on.
        // List.Sort is not stable, so handlers that share a priority have no guaranteed order
        // relative to each other.
        handlerList.Sort();
      }

      // remove handler from event type
      public bool RemoveHandler(E eventType, Action<T> action)
      {
        if (!handlers.ContainsKey(eventType)) 
        {
          return false;
        }
        List<Handler<T>> handlerList = handlers[eventType];
        for (int i = 0; i < handlerList.Count; i++)
        {
          // Delegate equality matches the same method on the same target. Only the first match is
          // removed, so a delegate registered twice keeps its second entry.
          if (handlerList[i].action == action)
          {
            handlerList.RemoveAt(i);
            return true;
          }
        }
        return false;
      }

      // emit an event
      public void Emit(E eventType, T payload) {
        // The debug setting is read on every emit and again for each handler, so logging follows
        // whatever value the setting has at that moment.
        if (DebugConfig.settings.logModEvents)
        {
          DebugUtil.DebugLog($"emitting event: {eventType}");
        }
        if (handlers.ContainsKey(eventType))
        {
          // a copy, so a handler may add or remove handlers while this runs
          foreach (Handler<T> handler in handlers[eventType].ToArray())
          {
            if (DebugConfig.settings.logModEvents)
            {
              DebugUtil.DebugLog($"calling handler (priority {handler.priority}): {handler.label}");
            }

            // Catching here isolates handlers. An exception is logged with the handler label and
            // event kind, and the loop moves on to the next lower-priority handler instead of
            // ending the emit.
            try
            {
              handler.Call(payload);
            }
            catch (System.Exception ex)
            {
              string log = string.Join("\n", new string[] {
                "====================================",
                "uncaught EventBus handler exception:",
                $"handler label: {handler.label}",
                $"event type: {eventType}",
                $"stack trace:\n\n {ex}",
                "===================================="
              });
              DebugUtil.DebugLog(log);
            }
          }
        }
      }
    }

    // enum event for emission of events without payload
    private enum VOID
    {
      /// <summary>
      /// VOID.VALUE is a placeholder payload that lets events without data reuse the generic
      /// EventBusHandlers.
      /// </summary>
      VALUE
    }

    // event handler holders
    private EventBusHandlers<VOID_EVENT, VOID> voidHandlers = new EventBusHandlers<VOID_EVENT, VOID>();
    /// <summary>
    /// Each holder pairs one event enum with its payload type. Adding a category needs a holder
    /// here plus a matching Emit and On overload, which keeps a payload from being sent under the
    /// wrong enum.
    /// </summary>
    private EventBusHandlers<STARTS_MOVER_EVENT, StartsMover> startsMoverHandlers = new EventBusHandlers<STARTS_MOVER_EVENT, StartsMover>();
    private EventBusHandlers<PLANET_CHANGE_EVENT, PlanetChangeEventData> planetChangeHandlers = new EventBusHandlers<PLANET_CHANGE_EVENT, PlanetChangeEventData>();
    private EventBusHandlers<EARCH_OBJECT_EVENT, EarchObject> earchObjectHandlers = new EventBusHandlers<EARCH_OBJECT_EVENT, EarchObject>();
    private EventBusHandlers<RUN_ID_EVENT, RunID> runIdHandlers = new EventBusHandlers<RUN_ID_EVENT, RunID>();
    private EventBusHandlers<PROP_EVENT, AttachableProp> propHandlers = new EventBusHandlers<PROP_EVENT, AttachableProp>();
    private EventBusHandlers<ANALOG_INPUT_EVENT, AnalogInput> analogInputHandlers = new EventBusHandlers<ANALOG_INPUT_EVENT, AnalogInput>();
    private EventBusHandlers<TRIGGER_INPUT_EVENT, TriggerInput> triggerInputHandlers = new EventBusHandlers<TRIGGER_INPUT_EVENT, TriggerInput>();
    private EventBusHandlers<MOD_OPTIONS_EVENT, ModOptionsSaveData> modOptionsHandlers = new EventBusHandlers<MOD_OPTIONS_EVENT, ModOptionsSaveData>();
    private EventBusHandlers<PAUSE_MENU_EVENT, PauseMenu> pauseMenuHandlers = new EventBusHandlers<PAUSE_MENU_EVENT, PauseMenu>();
    private EventBusHandlers<STRING_EVENT, StringEventData> stringHandlers = new EventBusHandlers<STRING_EVENT, StringEventData>();
    private EventBusHandlers<ENV_EVENT, EnvEventData> envHandlers = new EventBusHandlers<ENV_EVENT, EnvEventData>();

    // separate emit/on functions for each event type ensures that payload values always match the event types
    // handlers are executed in priority order (highest priority first)
    public void Emit(VOID_EVENT eventType) {
      voidHandlers.Emit(eventType, VOID.VALUE);
    }

    public void On(VOID_EVENT eventType, string label, int priority, Action handler) {
      // The caller's parameterless Action is wrapped in a lambda that discards the VOID payload,
      // so the stored delegate is that lambda and not the caller's Action.
      voidHandlers.AddHandler(eventType, label, priority, v => handler());
    }

    // STARTS_MOVER
    public void Emit(STARTS_MOVER_EVENT eventType, StartsMover payload) {
      // Emit runs synchronously: every handler for the kind has returned or been logged before
      // this call returns.
      startsMoverHandlers.Emit(eventType, payload);
    }

    public void On(STARTS_MOVER_EVENT eventType, string label, int priority, Action<StartsMover> handler) {
      startsMoverHandlers.AddHandler(eventType, label, priority, handler);
    }

    // PLANET_CHANGE_EVENT
    public void Emit(PLANET_CHANGE_EVENT eventType, PlanetChangeEventData payload) {
      planetChangeHandlers.Emit(eventType, payload);
    }

    public void On(PLANET_CHANGE_EVENT eventType, string label, int priority, Action<PlanetChangeEventData> handler) {
      planetChangeHandlers.AddHandler(eventType, label, priority, handler);
    }

    // EARCH_OBJECT_EVENT
    public void Emit(EARCH_OBJECT_EVENT eventType, EarchObject payload) {
      earchObjectHandlers.Emit(eventType, payload);
    }

    public void On(EARCH_OBJECT_EVENT eventType, string label, int priority, Action<EarchObject> handler) {
      earchObjectHandlers.AddHandler(eventType, label, priority, handler);
    }

    // RUN_ID_EVENT
    public void Emit(RUN_ID_EVENT eventType, RunID payload) {
      runIdHandlers.Emit(eventType, payload);
    }

    public void On(RUN_ID_EVENT eventType, string label, int priority, Action<RunID> handler) {
      runIdHandlers.AddHandler(eventType, label, priority, handler);
    }

    // PROP_EVENT
    public void Emit(PROP_EVENT eventType, AttachableProp payload) {
      propHandlers.Emit(eventType, payload);
    }

    public void On(PROP_EVENT eventType, string label, int priority, Action<AttachableProp> handler) {
      propHandlers.AddHandler(eventType, label, priority, handler);
    }

    // ANALOG_INPUT_EVENT
    public void Emit(ANALOG_INPUT_EVENT eventType, AnalogInput payload) {
      analogInputHandlers.Emit(eventType, payload);
    }

    public void On(ANALOG_INPUT_EVENT eventType, string label, int priority, Action<AnalogInput> handler) {
      analogInputHandlers.AddHandler(eventType, label, priority, handler);
    }

    // TRIGGER_INPUT_EVENT
    public void Emit(TRIGGER_INPUT_EVENT eventType, TriggerInput payload) {
      triggerInputHandlers.Emit(eventType, payload);
    }

    public void On(TRIGGER_INPUT_EVENT eventType, string label, int priority, Action<TriggerInput> handler) {
      triggerInputHandlers.AddHandler(eventType, label, priority, handler);
    }

    // MOD_OPTIONS_EVENT
    public void Emit(MOD_OPTIONS_EVENT eventType, ModOptionsSaveData payload) {
      modOptionsHandlers.Emit(eventType, payload);
    }

    public void On(MOD_OPTIONS_EVENT eventType, string label, int priority, Action<ModOptionsSaveData> handler) {
      modOptionsHandlers.AddHandler(eventType, label, priority, handler);
    }

    // PAUSE_MENU_EVENT
    public void Emit(PAUSE_MENU_EVENT eventType, PauseMenu payload) {
      pauseMenuHandlers.Emit(eventType, payload);
    }

    public void On(PAUSE_MENU_EVENT eventType, string label, int priority, Action<PauseMenu> handler) {
      pauseMenuHandlers.AddHandler(eventType, label, priority, handler);
    }

    // STRING_EVENT
    public void Emit(STRING_EVENT eventType, StringEventData payload) {
      stringHandlers.Emit(eventType, payload);
    }

    public void On(STRING_EVENT eventType, string label, int priority, Action<StringEventData> handler) {
      stringHandlers.AddHandler(eventType, label, priority, handler);
    }

    // ENV_EVENT
    public void Emit(ENV_EVENT eventType, EnvEventData payload) {
      envHandlers.Emit(eventType, payload);
    }

    public void On(ENV_EVENT eventType, string label, int priority, Action<EnvEventData> handler) {
      envHandlers.AddHandler(eventType, label, priority, handler);
    }
  }
}
