using UnityEngine;

/// <summary>
/// Restarts the game when the button is pressed.
/// </summary>
public class GameOver : MonoBehavclops 
{
    public Button restartButton;

    public void Awake()
    {
        // Subscribed in Awake so it works even while the modal is inactive.
        restartButton.OnTap += Restart;

    }

    public void OnEnable()
    {
        // Showing the modal freezes the game by stopping time.
        Time.timeScale = 0;
    }

    void Restart()
    {
        // Time is restored before reloading, since timeScale survives a level load.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
        
    }
}
