/*
 * Drives the game scene frame by frame through key presses, waits and direct menu calls, and
 * checks positions, velocities, texts, sounds and stored settings. Before each test the
 * constructor resets the engine and the stored settings, clears the game's static scores and pause
 * flag, and runs one frame that builds the scene. Tests run one at a time because all of that
 * state is static and shared.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game scene as the start builds it; each test from a clean scene and store.</summary>
public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
        MagenetDoteUser.cscore = 0;
        MagenetDoteUser.highscore = 0;
        pauseMenu.GameIsPaused = false;
        SceneManager.scenes["game"] = Program.GameScene;
        SceneManager.LoadScene("game");
        // This frame builds the pending scene and starts its behaviours, so each test begins with
        // game time at a sixtieth of a second.
        Engine.Frame();
    }

    static void Wait(double seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Engine.Frame();
        }
    }

    static void Press(KeyCode key)
    {
        Input.Press(key);
        Engine.Frame();
    }

    /// <summary>Lets the dot fly to the side it is heading for, then taps it back.</summary>
    static void Bounce(MagenetDoteUser dot)
    {
        // Runs frames until x times velocity reaches 2.18 times 15: with the dot at speed 15, that
        // is once it is 2.18 or more from the centre on the side it heads for.
        while (dot.transform.position.x * dot.GetComponent<Rigidbody2D>().velocity.x < 2.18f * 15)
        {
            Engine.Frame();
        }
        Press(KeyCode.Mouse0);
    }

    static MonoBehaviour Find(Type type) => Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType() == type);

    [Theory]
    [InlineData(typeof(moveingblocks), -1, 1500, -3.4f)]
    [InlineData(typeof(moveingblock2), 1, 730, 2.4f)]
    public void BlocksMoveFasterAsTheScoreGrowsAndEndAtTheEndBlocks(Type type, float direction, int score, float speed)
    {
        // Two seconds lets the first wave spawn, and the next second checks the base speed of 1,
        // down for moveingblocks and up for moveingblock2.
        Wait(2);
        var block = Find(type);
        var body = block.GetComponent<Rigidbody2D>();
        var y = block.transform.position.y;
        Wait(1);
        Assert.Equal(y + direction, block.transform.position.y, 1);

        MagenetDoteUser.cscore = score;
        // After a score change the velocity keeps its old value for one frame and takes the faster
        // speed only on the second.
        Engine.Frame();
        Assert.Equal(direction, body.velocity.y);
        Engine.Frame();
        Assert.Equal(speed, body.velocity.y);

        MagenetDoteUser.cscore = 0;
        Wait(0.05);
        Assert.Equal(direction, body.velocity.y);
        // Ten more seconds carries the block to an end block, and by then it must be gone from the
        // scene.
        Wait(10);
        Assert.DoesNotContain(block, Object.FindObjectsOfType<MonoBehaviour>());
    }

    [Theory]
    [InlineData(typeof(startblockdowen), typeof(moveingblocks), 700, 12f)]
    [InlineData(typeof(startblockstest), typeof(moveingblock2), 1000, 9f)]
    public void EachWaveCopiesTheBlockAtEverySpawnPointSpacedByTheScore(Type spawnerType, Type blockType, int score, float spacing)
    {
        MagenetDoteUser.cscore = score;
        dynamic spawner = Find(spawnerType);
        while (Find(blockType) == null)
        {
            Engine.Frame();
        }
        Transform[] points = spawner.spawnPoints;
        var blocks = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.GetType() == blockType);
        Assert.Equal(points.Select(p => p.position), blocks.Select(b => b.transform.position));
        // The next wave is spaced by the score: 700 spaces the down spawner's by 12 seconds, and
        // 1000 spaces the up spawner's by 9.
        Assert.Equal(Time.time + spacing, (float)spawner.timetospawn, 3);
    }

    [Fact]
    public void EscapePausesGameTimeAndWavesUntilEscapeOrResume()
    {
        var menu = Object.FindObjectOfType<pauseMenu>();
        Press(KeyCode.Escape);
        var time = Time.time;
        Wait(3);
        Assert.True(menu.pauseMenuUI.activeSelf);
        // Each frame adds its length times timeScale, so a still clock means the scale is 0, and
        // no down block has come.
        Assert.Equal(time, Time.time);
        Assert.Null(Object.FindObjectOfType<moveingblocks>());

        Press(KeyCode.Escape);
        Wait(2);
        Assert.False(menu.pauseMenuUI.activeSelf);
        Assert.NotNull(Object.FindObjectOfType<moveingblocks>());

        Press(KeyCode.Escape);
        // Escape shows the menu again, so Resume rather than a key must hide it, and the clock
        // then runs on past two more seconds.
        menu.Resume();
        Engine.Frame();
        Assert.False(menu.pauseMenuUI.activeSelf);
        Assert.True(Time.time > time + 2);
    }

    [Fact]
    public void MuteSilencesTheGameAndMenuLeavesForTheStartMenu()
    {
        var menu = Object.FindObjectOfType<pauseMenu>();
        Press(KeyCode.Escape);
        menu.mute();
        Press(KeyCode.Mouse0);
        Assert.True(AudioListener.pause);
        Assert.Empty(AudioSource.played);
        menu.mute();
        Press(KeyCode.Mouse0);
        Assert.Equal(new[] { "tuke" }, AudioSource.played);

        menu.Menu();
        Engine.Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("start menu", SceneManager.GetActiveScene().name);
        Assert.Null(Object.FindObjectOfType<MagenetDoteUser>());
    }

    [Fact]
    public void TapsAlternateAndScoreOnlyAtTheSides()
    {
        var dot = Object.FindObjectOfType<MagenetDoteUser>();
        var body = dot.GetComponent<Rigidbody2D>();
        var clock = System.Diagnostics.Stopwatch.StartNew();
        Press(KeyCode.Mouse0);
        Assert.True(clock.ElapsedMilliseconds < 100);
        Assert.Equal(-15f, body.velocity.x);
        Assert.Equal(new[] { "tuke" }, AudioSource.played);
        Press(KeyCode.Mouse0);
        Assert.Equal(15f, body.velocity.x);
        // Taps at the centre turn the dot but score nothing, and each tap at a side after Bounce
        // adds 10, so two of them give 20.
        Assert.Equal("0", dot.scoreText.text);

        Bounce(dot);
        Assert.Equal(-15f, body.velocity.x);
        Bounce(dot);
        Assert.Equal(15f, body.velocity.x);
        Assert.Equal("20", dot.scoreText.text);
        Assert.Equal(20, MagenetDoteUser.cscore);
    }

    [Fact]
    public void HighScoreIsStoredOnceTheSessionBestReachesTheStoredOne()
    {
        PlayerPrefs.SetInt("highscore", 20);
        var dot = Object.FindObjectOfType<MagenetDoteUser>();
        Press(KeyCode.Mouse0);
        Bounce(dot);
        // After one side tap the session best is 10, below the stored 20, so 20 stays and is
        // shown; two more taps bring 30, which is stored.
        Assert.Equal(20, PlayerPrefs.GetInt("highscore"));
        Assert.Equal("High : 20", dot.highscoreText.text);
        Bounce(dot);
        Bounce(dot);
        Assert.Equal(30, PlayerPrefs.GetInt("highscore"));
        Assert.Equal("High : 30", dot.highscoreText.text);
    }

    [Fact]
    public void LeavingTheFieldPlaysGoneAndStartsTheSceneAnew()
    {
        var dot = Object.FindObjectOfType<MagenetDoteUser>();
        Press(KeyCode.Mouse0);
        Bounce(dot);
        var clock = System.Diagnostics.Stopwatch.StartNew();
        Wait(1);
        Assert.True(clock.ElapsedMilliseconds < 1000);
        var next = Object.FindObjectOfType<MagenetDoteUser>();
        Assert.Equal(new[] { "tuke", "tuke", "gone" }, AudioSource.played);
        Assert.Equal(0, MagenetDoteUser.cscore);
        Assert.NotSame(dot, next);
        Assert.Equal(new Vector3(0, 0), next.transform.position);
        Assert.Equal("0", next.scoreText.text);
        Assert.Equal("game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheStartPrintsAScreenLineForEachCommandAndUsageForOthers()
    {
        var output = new StringWriter();
        // Five lines are read: tap and wait 0.5 print screens, jump and a bare wait print usage,
        // and quit stops before the last tap.
        Program.Run(new StringReader("tap\njump\nwait\nwait 0.5\nquit\ntap\n"), output);
        var lines = output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(4, lines.Length);
        // The tap's frame also rebuilds the scene, and physics runs before Update, so the dot is
        // still at the origin when its tap sound plays.
        Assert.Contains("dot=(0.00, 0.00) score=0 high=High : 0 paused=False blocks=[] sounds=[tuke]", lines[0]);
        Assert.StartsWith("usage:", lines[1]);
        Assert.StartsWith("usage:", lines[2]);
        Assert.Contains("scene=game dot=(0.00, 0.00) score=0", lines[3]);
        Assert.EndsWith("sounds=[gone]", lines[3]);
    }
}
