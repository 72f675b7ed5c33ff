namespace PMod
{
  // the start: the game's mod loader calls Load once
  public static class PModLoader
  {
    // the global hotkeys' fields create the rest of the mod
    public static void Load() {
      _ = PModGlobalHotkeys.Instance;
    }
  }
}
