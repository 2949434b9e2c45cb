using UnityEngine;

/// <summary>
/// Moves up and to the left at about 21.2 units per second (15 on each axis).
/// </summary>
public class disparo7 : MonoBehaviour {
	public float ecoVelocidad;
	Rigidbody2D elRB;
	public GameObject efecto;

	// Use this for initialization
	void Start () {

		elRB = GetComponent<Rigidbody2D> ();

	}
	
	// Update is called once per frame
	void Update () {

		elRB.velocity = new Vector2 (-15f, 15f);
	}
	void OnTriggerEnter2D(Collider2D other) {

		Instantiate (efecto, transform.position, transform.rotation);

		Destroy (gameObject);

	}
}
