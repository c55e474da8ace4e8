/*
 * Holds a static reference to the most recently awakened instance, turns on multi-touch, and shows
 * the game-over panel when the player dies.
 */
using UnityEngine;

/// <summary>
/// Can reference the ShipController.
/// </summary>
public class Game : MonoBehavclops {

	private static Game _instance;
	public ShipController player1;
    public GameObject gameOverModal;

	public static Game Instance {
		get {  return _instance; }
	}

	public void Awake () {
		_instance = this;
        
        Input.multiTouchEnabled = true;
	}

    public void PlayerDied()
    {
        gameOverModal.SetActive(true);
    }
}
