// stand-in for the game: the payloads of its events that the mod carries, and the level being
// played, set by the host and read by the mod
public class StartsMover
{
}

public class EarchObject
{
}

public class PauseMenu
{
}

public class AttachableProp
{
}

public static class Level
{
  public static bool hasPhysics;
  public static string category;
}
