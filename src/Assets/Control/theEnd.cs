/*
 * End screen: plays its music and shows the apple count collected in Control by spawning the
 * matching digit prefab at posNum, then clears that count. Afterwards the cambio key loads the
 * scene named in end and quit exits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class theEnd : MonoBehaviour {
	public string end;
	public KeyCode cambio;
	public KeyCode quit;
	public GameObject numMazana0;
	public GameObject numMazana1;
	public GameObject numMazana2;
	public GameObject numMazana3;
	public GameObject numMazana4;
	public GameObject numMazana5;
	public GameObject numMazana6;
	public GameObject numMazana7;
	public GameObject numMazana8;
	public GameObject numMazana9;
	public Transform posNum;
	public AudioSource musicaEnd;
	// Use this for initialization
	void Start () {
		musicaEnd.Play ();
		// Only counts 0 through 9 have a prefab; any other count matches no case and shows
		// nothing, so 12 apples display no digit.
		switch(Control.contadorManzanas)
		{
			case 0:
			Instantiate (numMazana0, posNum.position, Quaternion.identity);
			break;

		case 1:
			Instantiate (numMazana1, posNum.position, Quaternion.identity);
			break;

		case 2:
			Instantiate (numMazana2, posNum.position, Quaternion.identity);
			break;

		case 3:
			Instantiate (numMazana3, posNum.position, Quaternion.identity);
			break;

		case 4:
			Instantiate (numMazana4, posNum.position, Quaternion.identity);
			break;

		case 5:
			Instantiate (numMazana5, posNum.position, Quaternion.identity);
			break;

		case 6:
			Instantiate (numMazana6, posNum.position, Quaternion.identity);
			break;

		case 7:
			Instantiate (numMazana7, posNum.position, Quaternion.identity);
			break;

		case 8:
			Instantiate (numMazana8, posNum.position, Quaternion.identity);
			break;
		case 9:
			Instantiate (numMazana9, posNum.position, Quaternion.identity);
			break;
		}





		// Cleared after display so the next run starts counting apples from 0.
		Control.contadorManzanas = 0;
	}
	
	// Update is called once per frame
	void Update () {


		if (Input.GetKeyDown (cambio)) {

			UnityEngine.SceneManagement.SceneManager.LoadScene (end);



		}


		if (Input.GetKeyDown (quit)) {

			Application.Quit ();

		}
	}
}
