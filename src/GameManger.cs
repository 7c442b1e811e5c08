using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the game's sounds through the scene's AudioSource and ends a round.
/// </summary>
public class GameManger : MonoBehaviour
{
    public static void PlaySound(string name)
    {
        FindObjectOfType<AudioSource>().PlayOneShot(Resources.Load<AudioClip>(name));
    }

    /// <summary>
    /// The game goes on in the same scene: it is loaded anew.
    /// </summary>
    public void EndGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
