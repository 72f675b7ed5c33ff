using UnityEngine;

namespace PMod
{
  // a component with one instance, made on first use on a game object of its own that outlives
  // scene loads
  public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
  {
    private static T instance;

    public static T Instance {
      get {
        if (instance == null)
        {
          GameObject gameObject = new GameObject(typeof(T).Name);
          DontDestroyOnLoad(gameObject);
          instance = gameObject.AddComponent<T>();
        }
        return instance;
      }
    }
  }
}
