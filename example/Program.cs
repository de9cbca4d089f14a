// The start: lays out the scenes as the editor would, setting the scripts' public fields, and plays
// them on the engine stand-in from typed input lines, which the README describes.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Reads lines until a Quit call sets the flag or input runs out, then prints one status line
    /// per input line: the scene name, the player and camera state when a player is active, and
    /// every active text in quotes, joined by " | ".
    /// </summary>
    public static void Main()
    {
        RegisterScenes();
        SceneManager.LoadScene(0);
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ');
            if (words[0] == "click")
            {
                // An unknown name matches no behaviour and the click does nothing; a name that
                // several behaviours share goes to the first one in object order, and only public
                // methods match.
                var button = FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(words[1]) != null);
                button?.GetType().GetMethod(words[1]).Invoke(button, null);
            }
            else
            {
                foreach (var key in words.Skip(1))
                    if (key.StartsWith("Mouse")) Input.axes["Mouse " + key[5]] = float.Parse(key[7..]);
                    else Input.keysHeld.Add(key);
                // Inputs stay the same for every frame of the count and are cleared afterwards, so
                // nothing carries into the next line; a count of zero runs no frame but still
                // prints the status.
                for (int frame = int.Parse(words[0]); frame > 0; frame--) Engine.Frame();
                Input.keysHeld.Clear();
                Input.axes.Clear();
            }
            // Only Level01 has the player and the camera.
            var player = FindObjectOfType<PlayerMovement>()?.transform;
            string scene = SceneManager.GetActiveScene().name;
            if (player != null) scene += $" | player {player.position} {player.rotation} | camera {FindObjectOfType<FollowPlayer>().transform.position}";
            Console.WriteLine(string.Join(" | ", FindObjectsOfType<Text>().Select(text => $"\"{text.text}\"").Prepend(scene)));
        }
    }

    // Every scene has a GlobalControl; the copy that arrives second destroys itself.
    public static void RegisterScenes() => SceneManager.buildScenes = new()
    {
        ("Menu", () =>
        {
            new GameObject().AddComponent<GlobalControl>();
            new GameObject().AddComponent<Menu>();
        }),
        ("Level01", LayOutLevel),
        ("Credits", () =>
        {
            new GameObject().AddComponent<GlobalControl>();
            new GameObject().AddComponent<Credits>();
            var total = new GameObject();
            total.AddComponent<TotalScoreDisplay>().scoreText = total.AddComponent<Text>();
        }),
    };

    static void LayOutLevel()
    {
        new GameObject().AddComponent<GlobalControl>();
        var completeLevelUI = new GameObject();
        // Inactive, so its display and menu get no Start or Update and its text is not printed
        // until it is activated; Awake still runs as each component is added.
        completeLevelUI.SetActive(false);
        completeLevelUI.AddComponent<LevelScoreDisplay>().scoreText = completeLevelUI.AddComponent<Text>();
        completeLevelUI.AddComponent<Menu>();
        var gameManager = new GameObject().AddComponent<GameManager>();
        gameManager.completeLevelUI = completeLevelUI;
        var score = new GameObject();
        score.AddComponent<Score>().scoreText = score.AddComponent<Text>();
        // Ground: centred at z 145 and 310 deep, it spans z -10 to 300 and x -7.5 to 7.5, with its
        // top at y 0, where the unit cube centred at y 0.5 rests.
        Box(0, -0.5f, 145, 15, 1, 310);
        var player = Box(0, 0.5f, 0, 1, 1, 1);
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerCollision>().movement = player.AddComponent<PlayerMovement>();
        var camera = new GameObject().AddComponent<FollowPlayer>();
        camera.player = player.transform;
        camera.offset = new Vector3(0, 1, -5);
        // Ten deep, so that a fast cube still overlaps each in some physics step.
        foreach (var (x, z) in new[] { (0f, 40f), (-4f, 100f), (4f, 160f) })
            Box(x, 0.5f, z, 2, 1, 10).tag = "Obstacle";
        var end = Box(0, 1, 280, 15, 2, 20);
        // As a trigger it sends OnTriggerEnter to its own components when the cube's body first
        // overlaps it, and it does not hold the cube up.
        end.GetComponent<Collider>().isTrigger = true;
        end.AddComponent<EndTrigger>().gameManager = gameManager;
    }

    static GameObject Box(float x, float y, float z, float width, float height, float depth)
    {
        var box = new GameObject();
        box.transform.position = new Vector3(x, y, z);
        box.AddComponent<Collider>().size = new Vector3(width, height, depth);
        return box;
    }
}
