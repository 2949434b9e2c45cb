using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu: Entrar opens juego, instruccion opens the instructions scene.
/// </summary>
public class Menu : MonoBehaviour {



	public string juego;
	public string instrucciones;
	public KeyCode Entrar;
	public KeyCode instruccion;
	public AudioSource menuMusic;
	// Use this for initialization
	void Start () {

		menuMusic.Play ();
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (Entrar)) {
			SceneManager.LoadScene (juego);
		}

		if (Input.GetKeyDown (instruccion)) {

			SceneManager.LoadScene (instrucciones);
		}

	}
}
