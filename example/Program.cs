// The start: does the editor's part (lays out the scenes, wiring scripts through their public fields)
// and the player's part (runs frames) on the engine stand-in. Input, a line at a time: "<frames>
// [key ...]" holds keys (w a s d LeftShift MouseX=<v> MouseY=<v>) for that many frames;
// "click <Method>" presses a button.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        RegisterScenes();
        SceneManager.LoadScene(0);
        for (string line; !Application.hasQuit && (line = Console.ReadLine()) != null;)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "click")
            {
                var button = FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(words[1]) != null);
                button?.GetType().GetMethod(words[1]).Invoke(button, null);
            }
            else
            {
                foreach (var key in words.Skip(1))
                    if (key.StartsWith("Mouse")) Input.axes["Mouse " + key[5]] = float.Parse(key[7..], CultureInfo.InvariantCulture);
                    else Input.keysHeld.Add(key);
                for (int frame = int.Parse(words[0]); frame > 0; frame--) Engine.Frame();
                Input.keysHeld.Clear();
                Input.axes.Clear();
            }
            // The player and the camera come together, in Level01.
            var player = FindObjectOfType<PlayerMovement>()?.transform;
            string scene = SceneManager.GetActiveScene().name;
            if (player != null) scene += $" | player {player.position} {player.rotation} | camera {FindObjectOfType<FollowPlayer>().transform.position}";
            Console.WriteLine(string.Join(" | ", FindObjectsOfType<Text>().Select(text => $"\"{text.text}\"").Prepend(scene)));
        }
    }

    public static void RegisterScenes() =>
        SceneManager.buildScenes = new() { ("Menu", LayOutMenu), ("Level01", LayOutLevel), ("Credits", LayOutCredits) };

    static void LayOutMenu()
    {
        new GameObject().AddComponent<GlobalControl>();
        new GameObject().AddComponent<Menu>();
    }

    static void LayOutLevel()
    {
        new GameObject().AddComponent<GlobalControl>();
        var completeLevelUI = new GameObject();
        completeLevelUI.SetActive(false);
        completeLevelUI.AddComponent<LevelScoreDisplay>().scoreText = completeLevelUI.AddComponent<Text>();
        completeLevelUI.AddComponent<Menu>();
        var gameManager = new GameObject().AddComponent<GameManager>();
        gameManager.completeLevelUI = completeLevelUI;
        var score = new GameObject();
        score.AddComponent<Score>().scoreText = score.AddComponent<Text>();
        Box(new Vector3(0, -0.5f, 145), new Vector3(15, 1, 310));
        var player = Box(new Vector3(0, 0.5f, 0), new Vector3(1, 1, 1));
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerCollision>().movement = player.AddComponent<PlayerMovement>();
        var camera = new GameObject().AddComponent<FollowPlayer>();
        camera.player = player.transform;
        camera.offset = new Vector3(0, 1, -5);
        // Ten deep, so that a fast cube still overlaps each in some physics step.
        foreach (var (x, z) in new[] { (0f, 40f), (-4f, 100f), (4f, 160f) })
            Box(new Vector3(x, 0.5f, z), new Vector3(2, 1, 10)).tag = "Obstacle";
        var end = Box(new Vector3(0, 1, 280), new Vector3(15, 2, 20));
        end.GetComponent<Collider>().isTrigger = true;
        end.AddComponent<EndTrigger>().gameManager = gameManager;
    }

    static void LayOutCredits()
    {
        new GameObject().AddComponent<GlobalControl>();
        new GameObject().AddComponent<Credits>();
        var total = new GameObject();
        total.AddComponent<TotalScoreDisplay>().scoreText = total.AddComponent<Text>();
    }

    static GameObject Box(Vector3 position, Vector3 size)
    {
        var box = new GameObject();
        box.transform.position = position;
        box.AddComponent<Collider>().size = size;
        return box;
    }
}
