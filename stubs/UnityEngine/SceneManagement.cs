// The engine stand-in's scene loading.
namespace UnityEngine.SceneManagement;

public record struct Scene(string name, int buildIndex);

public static class SceneManager
{
    // Filled by the host: the scenes in build order, each with the code that lays it out.
    public static List<(string name, Action layOut)> buildScenes = new();
    static Scene activeScene;

    public static Scene GetActiveScene() => activeScene;

    public static void LoadScene(string sceneName) => LoadScene(buildScenes.FindIndex(scene => scene.name == sceneName));

    public static void LoadScene(int sceneBuildIndex)
    {
        Engine.objects.RemoveAll(o => !o.kept);
        Engine.invokes.RemoveAll(call => !call.behaviour.gameObject.kept);
        activeScene = new Scene(buildScenes[sceneBuildIndex].name, sceneBuildIndex);
        buildScenes[sceneBuildIndex].layOut();
    }
}
