using System.IO;
using Newtonsoft.Json;

namespace PMod
{
  // the mod's files, under PMod/ in the working folder
  public static class ModFiles
  {
    // the file read with Newtonsoft.Json, or the defaults where there is no file
    public static T Read<T>(string name) where T : new() {
      string path = Path.Combine("PMod", name);
      if (!File.Exists(path))
      {
        return new T();
      }
      return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
    }
  }
}
