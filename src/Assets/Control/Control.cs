/*
 * Drives the player. Keyboard input sets the Rigidbody2D velocity, a jump press plays the flap
 * animation and sound, and the fire key spawns eight shot prefabs. Trigger contacts count damage,
 * apples and the goal. Three hits remove the three heart objects one by one and then load the
 * game-over scene, while apples build up in a static counter that other scenes read and reset.
 */
using UnityEngine;


public class Control : MonoBehaviour {

	public float velocidad;
	public float salto;
	Rigidbody2D elRB;
	public GameObject corazon1;
	public GameObject corazon2;
	public GameObject corazon3;
	public GameObject player;
	public KeyCode izq;
	public KeyCode der;
	public KeyCode arriba;
	public KeyCode quit;
	public int contador;
	/// <summary>
	/// Static, so the count survives scene loads; theEnd reads it, and both theEnd and GameOver set
	/// it back to 0.
	/// </summary>
	public static int contadorManzanas;
	public AudioSource musicaJuego;
	public AudioSource sonidoAleteo;
	public AudioSource sonidoEco;
	public string cambioGameOver;
	public string theEnd;
	public string inicio;
	Animator anim;

	public GameObject disparo;
	public GameObject disparo2;
	public GameObject disparo3;
	public GameObject disparo4;
	public GameObject disparo5;
	public GameObject disparo6;
	public GameObject disparo7;
	public GameObject disparo8;
	public Transform puntoDeDisparo;

	public KeyCode tecladisparo;
	// Use this for initialization

	public int quieto;
	void Start () {

		musicaJuego.Play ();
		elRB = GetComponent<Rigidbody2D> ();
		anim = GetComponent<Animator> ();
		Physics2D.IgnoreLayerCollision (12, 12);
		Physics2D.IgnoreLayerCollision (10, 12);

	}
	
	// Update is called once per frame
	void Update () {

		// While quieto is 0 the body is frozen every frame. The first jump press sets it to 1, and
		// the movement block below then runs in that same frame, so that press already lifts the
		// player.
		if (quieto == 0) {
			elRB.velocity = new Vector2 (0, 0);
			if (Input.GetKeyDown (arriba)) {
				quieto = 1;
			}
		}

		if (quieto == 1) {
			

			// Holding both direction keys changes nothing, so the horizontal velocity from the
			// previous frame is kept.
			if (Input.GetKey (izq) && Input.GetKey (der)) {
			} else if (Input.GetKey (izq)) {
				elRB.velocity = new Vector2 (-velocidad, elRB.velocity.y);
			} else if (Input.GetKey (der)) {
				elRB.velocity = new Vector2 (velocidad, elRB.velocity.y);
			} else {
				elRB.velocity = new Vector2 (0, elRB.velocity.y);
			}

			// Holding the jump key sets the vertical speed to salto every frame, so the player
			// keeps rising for as long as it is held.
			if (Input.GetKey (arriba)) {
				elRB.velocity = new Vector2 (elRB.velocity.x, salto);
			}


		}

		if (Input.GetKeyDown (arriba)) {
			anim.SetTrigger ("vuela");
			sonidoAleteo.Play ();

		}

		if (Input.GetKeyDown (quit)) {
			UnityEngine.SceneManagement.SceneManager.LoadScene (inicio);
		}



		if (contador == 3) {

			player.SetActive (false);
			UnityEngine.SceneManagement.SceneManager.LoadScene (cambioGameOver);

		}

		// Flips the sprite by the sign of the horizontal velocity; at exactly 0 the last facing is
		// kept.
		if (elRB.velocity.x < 0f) {

			transform.localScale = new Vector3 (-1f, 1f, 1f);

		} else if (elRB.velocity.x > 0f) {

			transform.localScale = new Vector3 (1f, 1f, 1f);
		}


		// Each press spawns all eight assigned prefabs together at puntoDeDisparo.
		if (Input.GetKeyDown (tecladisparo)) {
		
			sonidoEco.Play ();
		


			Instantiate (disparo, puntoDeDisparo.position, Quaternion.identity);
			Instantiate (disparo2, puntoDeDisparo.position, Quaternion.identity);
			Instantiate (disparo3, puntoDeDisparo.position, Quaternion.identity);
			Instantiate (disparo4, puntoDeDisparo.position, Quaternion.identity);
			Instantiate (disparo5, puntoDeDisparo.position, Quaternion.identity);
			Instantiate (disparo6, puntoDeDisparo.position, Quaternion.identity);
			Instantiate (disparo7, puntoDeDisparo.position, Quaternion.identity);
			Instantiate (disparo8, puntoDeDisparo.position, Quaternion.identity);


}

}



	// Se detecta la colision con el corazon o la manzana.
	//Sin CG se sobrepasaria de corazones y se introducirian mas de los habituales, lo mismo con las manzanas, si se suma el numero global, en el siguiente nivel continuaria con el recuento.
	void OnTriggerEnter2D(Collider2D other) {

		if (other.gameObject.tag == "Damage") {
			contador++;

			// The hit count picks which heart to remove: the first hit removes corazon1 and the
			// third removes corazon3, which the check in Update then turns into game over.
			if (contador == 1) {

				DestroyObject (corazon1);

			} else if (contador == 2) {

				DestroyObject (corazon2);

			} else if (contador == 3) {

				DestroyObject (corazon3);
			}
		
		
		}

		if (other.gameObject.tag == "apple") {

			contadorManzanas ++;
			DestroyObject (other.gameObject);

		}
		if (other.gameObject.tag == "winner") {

			UnityEngine.SceneManagement.SceneManager.LoadScene (theEnd);
		}
	}
}
