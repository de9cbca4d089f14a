// Tests of the game, each from a fresh scene laid out as the start lays it out.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.Object;

public class GameTests
{
    static Transform Player => FindObjectOfType<PlayerMovement>().transform;

    /// <summary>
    /// A GlobalControl kept from an earlier test survives scene loads, so it is removed and the
    /// static is cleared, letting each test start from the new scene's copy. Scenes are registered
    /// again before loading.
    /// </summary>
    static void Load(string scene = "Level01")
    {
        if (GlobalControl.Instance != null) Destroy(GlobalControl.Instance.gameObject);
        GlobalControl.Instance = null;
        Program.RegisterScenes();
        SceneManager.LoadScene(scene);
    }

    static void Run(int frames, string key = "")
    {
        Input.keysHeld.Add(key);
        while (frames-- > 0) Engine.Frame();
        Input.keysHeld.Clear();
        Input.axes.Clear();
    }

    [Fact]
    public void KeysDriveTheCube()
    {
        foreach (var (key, x, z) in new[] { ("w", 0, 1), ("s", 0, -1), ("a", -1, 0), ("d", 1, 0) })
        {
            Load();
            Run(5, key);
            // Only the signs of x and z are compared, so each key must move the cube its way and
            // leave the other axis at zero.
            Assert.Equal((x, z), (Math.Sign(Player.position.x), Math.Sign(Player.position.z)));
        }
    }

    [Fact]
    public void MouseTurnsRollsAndPitchesTheCube()
    {
        // The first frame reads the mouse; two steps apply it.
        foreach (var (axis, key, x, y, z) in new[] { ("Mouse X", "", 0, 10, 0), ("Mouse X", "LeftShift", 0, 0, -2), ("Mouse Y", "", 10, 0, 0) })
        {
            Load();
            Input.axes[axis] = 1;
            Run(3, key);
            // Both sides are compared as strings at five decimals, so float error below that does
            // not fail the test.
            Assert.Equal(Quaternion.Euler(new Vector3(x, y, z)).ToString(), Player.rotation.ToString());
        }
    }

    [Fact]
    public void CameraKeepsItsOffsetFromThePlayer()
    {
        Load();
        Run(10, "d");
        var camera = FindObjectOfType<FollowPlayer>();
        Assert.Equal((Player.position + camera.offset).ToString(), camera.transform.position.ToString());
    }

    [Fact]
    public void ObstacleCostsItsPenaltyOncePerContact()
    {
        Load();
        Run(12, "w");
        Run(1);
        var score = FindObjectOfType<Score>();
        // The score read after the last keyed frame must drop by exactly one penalty over the next
        // 30 frames, and the penalty total must equal one penalty, so a second charge for the same
        // contact fails both checks.
        float coasting = score.levelScoreTotal;
        Run(30);
        Assert.Equal(score.obsticleScorePenalty, score.scorePenaltyTotal);
        Assert.Equal("Score: " + (int)(coasting - score.obsticleScorePenalty), score.scoreText.text);
    }

    [Fact]
    public void ReachingTheEndSavesTheLevelScore()
    {
        Load();
        GlobalControl.Instance.gameScoreTotal = 7;
        var score = FindObjectOfType<Score>();
        Run(1, "w");
        Run(1345);
        // The score read here is what both totals and both texts must hold at the end, so reaching
        // the end must save it once, and neither the later frames nor backing out and re-entering
        // may add to it.
        float levelScore = score.levelScoreTotal;
        Run(15);
        // Backing out of the end and entering again saves nothing more.
        Run(5, "s");
        Run(20);
        Run(5, "w");
        Run(20);
        Assert.Equal((7 + levelScore, levelScore), (GlobalControl.Instance.gameScoreTotal, GlobalControl.Instance.levelScoreTotal));
        Assert.Equal(((int)levelScore).ToString(), FindObjectOfType<LevelScoreDisplay>().scoreText.text);
        Assert.Equal("Score: " + (int)levelScore, score.scoreText.text);
    }

    [Fact]
    public void FallingOffReloadsTheLevelOnceAfterTheDelay()
    {
        Load();
        var control = GlobalControl.Instance;
        var manager = FindObjectOfType<GameManager>();
        Run(20, "d");
        for (int frame = 0; frame < 100 && !manager.gameHasEnded; frame++) Run(1);
        // After the end is first seen, the 99th frame must still have the old manager and the
        // 100th a new one, so the delayed reload lands on exactly that frame; the 200 frames after
        // it must bring no second reload.
        Run(99);
        Assert.Same(manager, FindObjectOfType<GameManager>());
        Run(1);
        var reloaded = FindObjectOfType<GameManager>();
        Run(200);
        Assert.NotSame(manager, reloaded);
        Assert.Same(reloaded, FindObjectOfType<GameManager>());
        Assert.Same(control, Assert.Single(FindObjectsOfType<GlobalControl>()));
    }

    [Fact]
    public void MenusLoadTheNextSceneAndQuit()
    {
        Load("Menu");
        var menu = FindObjectOfType<Menu>();
        menu.StartGame();
        var manager = FindObjectOfType<GameManager>();
        GlobalControl.Instance.gameScoreTotal = 42;
        // The score set on the kept GlobalControl must survive the loads from Menu to Level01 to
        // Credits, and it shows after one frame.
        manager.completeLevelUI.GetComponent<Menu>().StartGame();
        Run(1);
        Assert.Equal("42", FindObjectOfType<TotalScoreDisplay>().scoreText.text);
        menu.Quit();
        Assert.True(Application.hasQuit);
        // hasQuit is static, so it is reset before the second check, which then proves the
        // manager's Quit sets it.
        Application.hasQuit = false;
        manager.Quit();
        Assert.True(Application.hasQuit);
    }
}
