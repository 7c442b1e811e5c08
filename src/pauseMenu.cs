/*
 * Toggles pause with Escape or UI calls by showing the pause panel and setting the time scale. It
 * also offers a return to the start menu and a switch that pauses all audio.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class pauseMenu : MonoBehaviour
{
    /// <summary>
    /// Static, so it can be read without a reference to this component. Escape uses it to choose
    /// Resume or Pause.
    /// </summary>
    public static bool GameIsPaused = false;

    public GameObject pauseMenuUI;
    public Text score;
    public Text highscore;
    private bool muted;
    public Text mutetext;

    void Update()
	{
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(GameIsPaused)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
    }

    public void Pause()
    {
        pauseMenuUI.SetActive(true);
        // A time scale of 0 stops physics and Time.time, so the spawners' wave timers do not run
        // out while paused.
        Time.timeScale = 0f;
        GameIsPaused = true;
    }

    public void Menu()
    {
        // Time scale and the paused flag persist across scene loads, so both are restored before leaving.
        Time.timeScale = 1f;
        GameIsPaused = false;
        SceneManager.LoadScene("start menu");
    }

    public void mute()
    {
        // The local flag tracks only what this instance last set, and each call flips both it and
        // the listener.
        if (muted == false)
        {
            muted = true;
            AudioListener.pause = true;
        }
        else
        {
            muted = false;
            AudioListener.pause = false;
        }
    }

}
