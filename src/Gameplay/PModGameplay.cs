namespace PMod.Gameplay
{
  // the state of the game's level, as the mod sees it
  public class PModGameplay : SingletonMonoBehaviour<PModGameplay>
  {
    public bool ArePhysicsActive() {
      return Level.hasPhysics;
    }

    public bool IsEndlessCategoryActive() {
      return Level.category == "Endless";
    }
  }
}
