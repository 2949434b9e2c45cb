/*
 * Start screen driven by two presses of Entrar: the first spawns the instructions object at posic,
 * the second loads the game scene, and the quit key exits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Inicio : MonoBehaviour {



	public string inicioJuego;
	public KeyCode Entrar;
	public KeyCode quit;
	public AudioSource musicaInicio;
	public GameObject instrucciones;
	public int conint;
	public Transform posic;
	// Use this for initialization
	void Start () {

		musicaInicio.Play();
	}
	
	// Update is called once per frame
	void Update () {

		// conint records which press comes next; it is set back to 0 after the load.
		if (Input.GetKeyDown (Entrar) && conint == 0) {

			Instantiate( instrucciones, posic.position, Quaternion.identity);
			conint = 1;

		} else if (Input.GetKeyDown (Entrar) && conint == 1) {

			UnityEngine.SceneManagement.SceneManager.LoadScene (inicioJuego);
			conint = 0;
		}



		if (Input.GetKeyDown (quit)) {

			Application.Quit ();
		}
	}
}
