/*
 * Tests the mod the way the host runs it: the static constructor writes the mod's files and loads
 * it once, Logged captures what the mod logs, and each test calls the EventBus directly or plays
 * frames with Input.Frame. Singletons and Level's static fields carry over between tests, so a
 * test sets the state it reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PMod;
using PMod.Console;
using PMod.Debug;
using UnityEngine;
using Xunit;

// the mod's singletons live for the whole run, as in the game: one class, so the tests run one
// at a time
public class ModTests
{
  // the mod reads its files on first use, so a user's files are written before it loads
  static ModTests() {
    Directory.CreateDirectory("PMod");
    File.WriteAllText("PMod/debug.json", "{ \"logModEvents\": true }");
    // F5's double space vanishes in ExecuteString's split; F6 is inactive, so GetAllActiveMacros
    // drops it; F7 names no registered command; Mouse0 is the one extended key.
    File.WriteAllText("PMod/console.json", @"{ ""macros"": [
      { ""key"": ""F5"", ""macro"": ""say  hello there"" },
      { ""key"": ""F6"", ""macro"": ""say off"", ""active"": false },
      { ""key"": ""F7"", ""macro"": ""missing"" },
      { ""key"": ""Mouse0"", ""macro"": ""say mouse"" } ] }");
    // Loaded only after the files exist, because DebugConfig.settings and ConsoleSave.Instance
    // read them once, when their class is first used.
    PModLoader.Load();
  }

  private static string Logged(Action action) {
    TextWriter stdout = Console.Out;
    StringWriter log = new StringWriter();
    // DebugUtil.DebugLog ends in Console.WriteLine, so swapping Console.Out catches it; finally
    // restores the writer even when action throws.
    Console.SetOut(log);
    try
    {
      action();
    }
    finally
    {
      Console.SetOut(stdout);
    }
    return log.ToString();
  }

  [Fact]
  public void EmitRunsHandlersHighestPriorityFirstAndLogsAThrowingOne() {
    List<int> ran = new List<int>();
    EventBus bus = EventBus.Instance;
    bus.On(STRING_EVENT.STRING_EMITTED, "low", 1, data => ran.Add(1));
    bus.On(STRING_EVENT.STRING_EMITTED, "thrower", 5, data => {
      ran.Add(5);
      throw new InvalidOperationException("thrown by handler");
    });
    // a handler that registers another mid-emit doesn't stop the rest
    bus.On(STRING_EVENT.STRING_EMITTED, "middle", 3, data => {
      ran.Add(3);
      bus.On(STRING_EVENT.STRING_EMITTED, "late", 0, late => ran.Add(0));
    });

    string log = Logged(() => bus.Emit(STRING_EVENT.STRING_EMITTED, new StringEventData()));

    // Descending priority; 3 and 1 still ran after 5 threw, and late, registered during this emit,
    // was not run by it.
    Assert.Equal(new[] { 5, 3, 1 }, ran);
    Assert.Contains("handler label: thrower", log);
    Assert.Contains("thrown by handler", log);
    // logModEvents is on from PMod/debug.json
    Assert.Contains("emitting event: STRING_EMITTED", log);
    Assert.Contains("calling handler (priority 3): middle", log);
  }

  [Fact]
  public void EmitLogsNothingWithLogModEventsOff() {
    int calls = 0;
    EventBus.Instance.On(VOID_EVENT.VOID_EMITTED, "counter", 0, () => calls++);
    DebugConfig.settings.logModEvents = false;
    try
    {
      Assert.Equal("", Logged(() => EventBus.Instance.Emit(VOID_EVENT.VOID_EMITTED)));
    }
    finally
    {
      DebugConfig.settings.logModEvents = true;
    }
    Assert.Equal(1, calls);
  }

  [Fact]
  public void BackQuoteAndCtrlShiftFToggleTheConsole() {
    PModConsole console = PModConsole.Instance;
    console.active = false;
    // An empty frame first: GetKeyDown is true only for a key not held in the frame before.
    Input.Frame();
    Input.Frame(KeyCode.BackQuote);
    Assert.True(console.active);
    // held on from the frame before
    Input.Frame(KeyCode.BackQuote);
    Input.Frame();
    Input.Frame(KeyCode.F);
    Assert.True(console.active);
    Input.Frame();
    Input.Frame(KeyCode.LeftControl, KeyCode.RightShift, KeyCode.F);
    Assert.False(console.active);
  }

  [Fact]
  public void MacrosRunThroughTheConsoleWhenTheirKeyGoesDown() {
    List<string> said = new List<string>();
    PModConsole.Instance.commands["say"] = args => said.Add(string.Join(",", args));
    Level.hasPhysics = true;
    Level.category = "Story";
    Input.Frame();
    Input.Frame(KeyCode.F5);
    Input.Frame(KeyCode.F6);
    Input.Frame(KeyCode.Mouse0);
    Input.Frame();
    Level.hasPhysics = false;
    Level.category = "Endless";
    Input.Frame(KeyCode.Mouse0);
    // Up to here only F5 ran: the test expects the Mouse0 macro to stay silent unless physics is
    // on and the category is Endless.
    Assert.Equal(new[] { "hello,there" }, said);

    Level.hasPhysics = true;
    Input.Frame();
    Input.Frame(KeyCode.Mouse0);
    Assert.Equal(new[] { "hello,there", "mouse" }, said);

    string log = Logged(() => Input.Frame(KeyCode.F7));
    Assert.Contains("unknown command: missing", log);
  }
}
