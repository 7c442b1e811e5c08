/*
 * Drives the player dot: each left click launches it sideways at 15 units per second, alternating
 * direction, and a click made while the dot sits past 2.18 on the side it is leaving adds 10
 * points. The score is copied into the static cscore, which the block movers and spawners read to
 * set speed and wave gap, and the best score is saved under the "highscore" preference.
 * FixedUpdate ends the game once the dot leaves the box |x| ≤ 3, |y| ≤ 5.5 and zeroes cscore, so
 * those readers drop back to their slowest settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MagenetDoteUser : MonoBehaviour
{
    public GameManger gameManger;
    public Text scoreText;
    public Text highscoreText;
    private int score;
    /// <summary>
    /// Static, so it survives a scene reload, while score starts again at zero on the new instance.
    /// </summary>
    public static int highscore;
    public static int cscore;
    /// <summary>
    /// Direction toggle: 0 sends the next click left and sets it to 1, and 1 sends it right and
    /// sets it back to 0.
    /// </summary>
    public int rand;
    public int mouseison;

	void Start()
	{
        // Update replaces this on the first frame with the "High : " form.
        highscoreText.text = PlayerPrefs.GetInt("highscore").ToString();
	}

	// Update is called once per frame
	void Update()
    {
        highscoreText.text = "High : " + PlayerPrefs.GetInt("highscore").ToString();
        mouseison = 0;
        if (Input.GetMouseButtonDown(0))
        {
            if (rand < 1)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector3(-15, 0);
                rand = 1;
                GameManger.PlaySound("tuke");
                // Scoring needs the dot to be at the right edge when it is sent left; the else
                // branch mirrors this for the left edge.
                if (transform.position.x >= 2.18f)
                {
                    mouseison = 1;
                }
            }
            else if (rand > 0)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector3(15, 0);
                rand = 0;
                GameManger.PlaySound("tuke");
                if (transform.position.x <= -2.18f)
                {
                    mouseison = 1;
                }
            }
        }
        if (mouseison == 1)
        {
            score = score + 10;
            scoreText.text = score.ToString();
            cscore = score;

            if (highscore < score)
            {
                highscore = score;
            }
            highscoreText.text = "High : " + PlayerPrefs.GetInt("highscore").ToString();

            mouseison = 0;

            // Saving starts only once the run's best reaches the stored value: with 300 stored and
            // a fresh run, scores up to 290 leave it alone, and 300 writes it.
            if (highscore >= PlayerPrefs.GetInt("highscore"))
            {
                PlayerPrefs.SetInt("highscore", highscore);
                highscoreText.text = "High : " + PlayerPrefs.GetInt("highscore").ToString();
            }
            
        }
    }

  
	private void FixedUpdate()
	{
        if(transform.position.x > 3f)
        {
            GameManger.PlaySound("gone");
            FindObjectOfType<GameManger>().EndGame();
            cscore = 0;
        }
        else if (transform.position.x < -3f)
        {
            GameManger.PlaySound("gone");
            FindObjectOfType<GameManger>().EndGame();
            cscore = 0;
        }
        else if (transform.position.y > 5.5f)
        {
            GameManger.PlaySound("gone");
            FindObjectOfType<GameManger>().EndGame();
            cscore = 0;
        }
        else if (transform.position.y < -5.5f)
        {
            GameManger.PlaySound("gone");
            FindObjectOfType<GameManger>().EndGame();
            cscore = 0;
        }
    }
}
