/*
 * Game-over screen: resets the shared apple count and plays its music, then loads the scene named
 * in gameOver on the cambio key or quits the application on quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {



	public string gameOver;
	public KeyCode cambio;
	public KeyCode quit;
	public AudioSource musicaGameOver;
	// Use this for initialization
	void Start () {


		Control.contadorManzanas = 0;
		musicaGameOver.Play ();
	}
	
	// Update is called once per frame
	void Update () {


			if (Input.GetKeyDown (cambio)) {
			
				UnityEngine.SceneManagement.SceneManager.LoadScene (gameOver);

			

			}


			if (Input.GetKeyDown (quit)) {

				Application.Quit ();

			}
	
	}
}
