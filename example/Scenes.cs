// The engine's part: lays out each scene as the Unity editor would (objects, places, sizes and the public
// fields that the scripts read) and registers it with the stand-in under its scene name. Nothing is drawn.
using UnityEngine;

/// <summary>
/// Builds each scene of the game in code. Register stores one builder per scene name in
/// Engine.scenes, and Engine.Frame runs that builder after the previous scene's objects have been
/// cleared. Each builder makes objects through Put and Box, adds the scene's script, and fills its
/// public fields: the keys it reads, the scene names it loads and the sounds it plays. Objects made
/// with prefab set stay out of Engine.objects, so they get no frames or contacts until Instantiate
/// copies them in. Nivel builds the playable cave.
/// </summary>
public static class Scenes {
	static GameObject Put (string name, float x = 0f, float y = 0f, string tag = "Untagged", bool prefab = false) {
		var o = new GameObject (name, prefab) { tag = tag };
		o.transform.position = new Vector3 (x, y, 0f);
		return o;
	}

	static GameObject Box (string name, float x, float y, float width, float height, string tag = "Untagged", bool prefab = false) {
		var o = Put (name, x, y, tag, prefab);
		o.AddComponent<Collider2D> ().size = new Vector2 (width, height);
		return o;
	}

	/// <summary>
	/// Each sound gets its own object named after it, so Play reports "play &lt;name&gt;", which is
	/// the text the tests look for.
	/// </summary>
	static AudioSource Sound (string name) { return Put (name).AddComponent<AudioSource> (); }

	// A wave prefab: on the waves' layer, with no gravity, leaving the glow where it hits.
	static GameObject Wave<T> (GameObject efecto) where T : MonoBehaviour, new () {
		// The copies are named after the script type, for example "disparo3", which is how the
		// tests find each wave.
		var wave = Box (typeof (T).Name, 0f, 0f, 0.5f, 0.5f, prefab: true);
		// Layer 12 keeps the waves apart from the bat's layer 10, and the tests pick out waves by
		// this number.
		wave.layer = 12;
		// Engine.Move takes 9.81 × gravityScale × 0.02 off velocity.y each frame, so at 0 a wave
		// keeps whatever speed it is given.
		wave.AddComponent<Rigidbody2D> ().gravityScale = 0f;
		// Every T passed here must have a public instance field named efecto; otherwise GetField
		// returns null and the call throws.
		typeof (T).GetField ("efecto").SetValue (wave.AddComponent<T> (), efecto);
		return wave;
	}

	/// <summary>
	/// Must run before the first frame that loads a scene, because Engine.Frame indexes scenes by
	/// name and throws for a name that is not registered.
	/// </summary>
	public static void Register () {
		Engine.scenes["Menu"] = () => {
			var menu = Put ("Menu").AddComponent<Menu> ();
			menu.Entrar = KeyCode.Return;
			menu.instruccion = KeyCode.I;
			menu.juego = "Nivel";
			menu.instrucciones = "Introducion";
			menu.menuMusic = Sound ("menuMusic");
		};
		Engine.scenes["Introducion"] = () => {
			var intro = Put ("Introducion").AddComponent<Introducion> ();
			intro.Entrar = KeyCode.Return;
			intro.inicioJuego = "Nivel";
			intro.quit = KeyCode.Escape;
			intro.musicaInicio = Sound ("musicaInicio");
		};
		Engine.scenes["Inicio"] = () => {
			var inicio = Put ("Inicio").AddComponent<Inicio> ();
			inicio.Entrar = KeyCode.Return;
			inicio.inicioJuego = "Nivel";
			inicio.quit = KeyCode.Escape;
			inicio.musicaInicio = Sound ("musicaInicio");
			// A prefab kept off the scene; the tests expect the first Return to place a copy of it
			// at posic, (0, 1).
			inicio.instrucciones = Put ("Instrucciones", prefab: true);
			inicio.posic = Put ("posic", 0f, 1f).transform;
		};
		Engine.scenes["Nivel"] = Nivel;
		Engine.scenes["GameOver"] = () => {
			var gameOver = Put ("GameOver").AddComponent<GameOver> ();
			gameOver.cambio = KeyCode.Return;
			gameOver.gameOver = "Menu";
			gameOver.quit = KeyCode.Escape;
			gameOver.musicaGameOver = Sound ("musicaGameOver");
		};
		Engine.scenes["TheEnd"] = () => {
			var end = Put ("theEnd").AddComponent<theEnd> ();
			end.cambio = KeyCode.Return;
			end.end = "Menu";
			end.quit = KeyCode.Escape;
			end.musicaEnd = Sound ("musicaEnd");
			end.posNum = Put ("posNum", 0f, 1f).transform;
			// Fills the fields numMazana0 to numMazana9 by name, each with a prefab named by its
			// digit (digit 3 goes to "numMazana3" as "3").
			for (int digit = 0; digit < 10; digit++)
				typeof (theEnd).GetField ("numMazana" + digit).SetValue (end, Put (digit.ToString (), prefab: true));
		};
	}

	// The cave: the bat starts at x = -6 by its left wall; an apple, a spike (Damage) and the goal lie to its right.
	static void Nivel () {
		var bat = Box ("Murcielago", -6f, 0f, 1f, 1f);
		bat.layer = 10;
		bat.AddComponent<Rigidbody2D> ();
		bat.AddComponent<Animator> ();
		var control = bat.AddComponent<Control> ();
		control.velocidad = 5f;
		control.salto = 4f;
		control.izq = KeyCode.LeftArrow;
		control.der = KeyCode.RightArrow;
		control.arriba = KeyCode.UpArrow;
		control.tecladisparo = KeyCode.Space;
		control.quit = KeyCode.Escape;
		control.inicio = "Inicio";
		control.cambioGameOver = "GameOver";
		control.theEnd = "TheEnd";
		control.player = bat;
		control.corazon1 = Put ("corazon1");
		control.corazon2 = Put ("corazon2");
		control.corazon3 = Put ("corazon3");
		control.musicaJuego = Sound ("musicaJuego");
		control.sonidoAleteo = Sound ("sonidoAleteo");
		control.sonidoEco = Sound ("sonidoEco");
		// Shots start from the bat's own position.
		control.puntoDeDisparo = bat.transform;
		var glow = Box ("Brillo", 0f, 0f, 1f, 1f, "efectotocawebos", true);
		glow.AddComponent<efectodestruir> ();
		control.disparo = Wave<ondas> (glow);
		control.disparo2 = Wave<disparo2> (glow);
		control.disparo3 = Wave<disparo3> (glow);
		control.disparo4 = Wave<disparo4> (glow);
		control.disparo5 = Wave<disparo5> (glow);
		control.disparo6 = Wave<disparo6> (glow);
		control.disparo7 = Wave<disparo7> (glow);
		control.disparo8 = Wave<disparo8> (glow);
		Put ("Luz", tag: "luz").AddComponent<Light> ();
		Put ("Camara", -3f, 0f).AddComponent<CameraFollow> ().target = bat;
		// Each wall is one unit wide and spans x from −8 to −7 and from 14 to 15; the ceiling and
		// floor, at 3.5 ± 11.5, span −8 to 15.
		Box ("Pared", -7.5f, 0f, 1f, 10f);
		Box ("Pared", 14.5f, 0f, 1f, 10f);
		Box ("Techo", 3.5f, 5f, 23f, 1f);
		Box ("Suelo", 3.5f, -5f, 23f, 1f);
		Box ("Manzana", -4f, 0f, 1f, 1f, "apple");
		// The spike and the goal are 9 high, covering y from −4.5 to 4.5, which is the whole gap
		// between floor and ceiling, so the bat cannot pass without touching them.
		Box ("Pincho", 2f, 0f, 1f, 9f, "Damage");
		Box ("Meta", 10f, 0f, 1f, 9f, "winner");
	}
}
