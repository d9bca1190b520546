using UnityEngine;

/// <summary>
/// State is private; other components read it through GetCurrentState.
/// </summary>
public class GameController : MonoBehaviour {

	private GameStates currentState;

	// Use this for initialization
	void Start () {
	
	}

	/* Getters & Setters */
	public GameStates GetCurrentState() {
		return this.currentState;
	}
}
