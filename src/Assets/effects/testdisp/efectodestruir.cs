/*
 * Dims the light tagged "luz" by 0.1 every 0.1 seconds through a self-rescheduling Invoke, then
 * destroys every object tagged "efectotocawebos" once the intensity reaches 0; a trigger contact
 * destroys this object at once.
 */
using UnityEngine;

public class efectodestruir : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Invoke ("Destruir", 0.1f);

	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnTriggerEnter2D(Collider2D other) {

		Destroy (gameObject);

	}

	void Destruir (){
		if (GameObject.FindGameObjectWithTag ("luz").GetComponent<Light> ().intensity > 0f) {
			GameObject.FindGameObjectWithTag ("luz").GetComponent<Light> ().intensity -= 0.1f;
			Invoke ("Destruir", 0.1f);
		} else {
			foreach (GameObject todos in GameObject.FindGameObjectsWithTag("efectotocawebos")) {

					Destroy( todos.gameObject);

			}
		}
	}
}
