// A stand-in for Unity's scene loading, not Unity's code: a scene is built by the code
// registered under its name.
namespace UnityEngine.SceneManagement;
public record struct Scene(string name);
public static class SceneManager
{
    public static Dictionary<string, Action> scenes = new();
    static Scene active;
    public static Scene GetActiveScene() => active;
    public static void LoadScene(string name)
    {
        foreach (var obj in Object.made) obj.destroyed = true;
        active = new Scene(name);
        scenes[name]();
        foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>()) behaviour.Call("Start");
    }
}
