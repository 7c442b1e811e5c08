// The host's part: builds the game scene (its scene file is not part of this project) and drives it from typed
// commands, one a line, printing what the screen shows after each.
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Plays the game on the console, reading commands from standard input and writing each screen
    /// line to standard output.
    /// </summary>
    public static void Main() => Run(Console.In, Console.Out);

    public static void Run(TextReader input, TextWriter output)
    {
        // Parsing and formatting use the invariant culture, so "wait 0.5" parses and times print
        // as 0.50 on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.scenes["game"] = GameScene;
        // This only marks the scene to load, and the first Engine.Frame builds it; before the
        // first command no pause menu exists, so resume, menu and mute do nothing.
        SceneManager.LoadScene("game");
        string line;
        // Reading stops at the end of input or at a line that trims to quit, and later lines are
        // never read.
        while ((line = input.ReadLine()) != null && line.Trim() != "quit")
        {
            // A blank line has no words, so FirstOrDefault yields null and the line falls to
            // usage.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The pause menu's buttons can be clicked only while it shows.
            var menu = Object.FindObjectOfType<pauseMenu>();
            var shown = menu != null && menu.pauseMenuUI.activeSelf;
            // Every command except wait advances one frame of a sixtieth of a second, times the
            // time scale.
            var frames = 1;
            switch (words.FirstOrDefault())
            {
                case "tap": Input.Press(KeyCode.Mouse0); break;
                case "esc": Input.Press(KeyCode.Escape); break;
                case "resume": if (shown) menu.Resume(); break;
                case "menu": if (shown) menu.Menu(); break;
                case "mute": if (shown) menu.mute(); break;
                case "wait" when words.Length == 2 && double.TryParse(words[1], out var seconds) && seconds >= 0:
                    // This runs sixty frames per second, rounded: wait 0.5 runs 30 frames, while
                    // wait 0.001 rounds to 0 and prints the screen with no time passing.
                    frames = (int)Math.Round(seconds * 60);
                    break;
                default:
                    output.WriteLine("usage: tap | esc | resume | menu | mute | wait SECONDS | quit");
                    // This skips both the frames and the screen line, so a usage line takes the
                    // screen's place.
                    continue;
            }
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
            output.WriteLine(Screen());
        }
    }

    /// <summary>
    /// The screen is read after the command's frames; the dot part is left out when no dot exists,
    /// and down blocks are listed before up blocks.
    /// </summary>
    static string Screen()
    {
        var dot = Object.FindObjectOfType<MagenetDoteUser>();
        var menu = Object.FindObjectOfType<pauseMenu>();
        var blocks = Object.FindObjectsOfType<moveingblocks>().Select(block => block.transform)
            .Concat(Object.FindObjectsOfType<moveingblock2>().Select(block => block.transform));
        // The sound log is emptied once read, so each line lists only the clips heard during its
        // own command.
        var sounds = string.Join(" ", AudioSource.played);
        AudioSource.played.Clear();
        return $"t={Time.time:0.00} scene={SceneManager.GetActiveScene().name}"
            + (dot == null ? "" : $" dot={Position(dot.transform)} score={dot.scoreText.text} high={dot.highscoreText.text}")
            + $" paused={menu != null && menu.pauseMenuUI.activeSelf} blocks=[{string.Join(" ", blocks.Select(Position))}] sounds=[{sounds}]";
    }

    static string Position(Transform transform) => $"({transform.position.x:0.00}, {transform.position.y:0.00})";

    /// <summary>The game scene, as its scene file would hold it.</summary>
    public static void GameScene()
    {
        // PlaySound plays through the first active AudioSource it finds, which is this one.
        var manager = new GameObject("GameManger").AddComponent<GameManger>();
        manager.gameObject.AddComponent<AudioSource>();

        var dot = new GameObject("dot");
        dot.AddComponent<Rigidbody2D>();
        dot.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        var user = dot.AddComponent<MagenetDoteUser>();
        user.gameManger = manager;
        user.scoreText = Label("0");
        user.highscoreText = Label("");

        var down = new GameObject("startblockdowen").AddComponent<startblockdowen>();
        down.spawnPoints = new[] { Point(-1.5f, 5f), Point(1.5f, 5f) };
        // Block() keeps this object out of the scene, so this mover never starts or updates; only
        // copies made with Instantiate act, each with its own copy of the mover at speed 1.
        down.blockprefab = Block();
        down.blockprefab.AddComponent<moveingblocks>().speed = 1f;
        down.timebtweenwave = 4f;
        down.timetospawn = 2f;

        var up = new GameObject("startblockstest").AddComponent<startblockstest>();
        up.spawnPoints = new[] { Point(-1.5f, -5f), Point(1.5f, -5f) };
        up.blockprefab = Block();
        up.blockprefab.AddComponent<moveingblock2>().speed = 1f;
        up.timebtweenwave = 4f;
        up.timetospawn = 2f;

        // The end rows sit 1.5 past the spawn rows, and two 1-tall boxes overlap only when their
        // centres are under 1 apart, so a new block never starts out touching one.
        foreach (var y in new[] { 6.5f, -6.5f })
        {
            var end = Point(0, y).gameObject;
            end.tag = "endblocks";
            end.AddComponent<Collider2D>().size = new Vector2(10, 1);
        }

        // The menu component is on its own object, so it stays active and keeps running while its
        // UI object is hidden, and only that UI object's activeSelf tells whether the menu shows.
        var ui = new GameObject("pauseMenuUI");
        var menu = new GameObject("pauseMenu").AddComponent<pauseMenu>();
        menu.pauseMenuUI = ui;
        menu.score = Label("Score");
        menu.highscore = Label("High");
        menu.mutetext = Label("Mute");
        ui.SetActive(false);
    }

    static Text Label(string text)
    {
        var label = new GameObject("Text").AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Transform Point(float x, float y)
    {
        var point = new GameObject("point").transform;
        point.position = new Vector3(x, y);
        return point;
    }

    static GameObject Block()
    {
        var block = Engine.Prefab("block");
        block.AddComponent<Rigidbody2D>();
        block.AddComponent<Collider2D>();
        return block;
    }
}
