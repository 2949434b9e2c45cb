using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Intro screen: Entrar loads inicioJuego, quit exits.
/// </summary>
public class Introducion : MonoBehaviour {



	public string inicioJuego;
	public KeyCode Entrar;
	public KeyCode quit;
	public AudioSource musicaInicio;

	// Use this for initialization
	void Start () {

		musicaInicio.Play();
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (Entrar)) {

			UnityEngine.SceneManagement.SceneManager.LoadScene (inicioJuego);

		}



		if (Input.GetKeyDown (quit)) {

			Application.Quit ();
		}
	}
}
