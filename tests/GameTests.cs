// One test for each thing the game does, played through the example's scenes as a player would play them.
// The engine's state is static, so every test is in this one class and they run one at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests {
	/// <summary>
	/// Collects every line Engine.say reports (scene, play, new, destroy, hide, animate, quit), so
	/// the tests can assert on what happened.
	/// </summary>
	static readonly List<string> said = new List<string> ();

	/// <summary>
	/// Runs once for the whole class, so the scenes are registered once and reports never reach the
	/// console.
	/// </summary>
	static GameTests () {
		Scenes.Register ();
		Engine.say = said.Add;
	}

	/// <summary>
	/// Resets quit as well, because it is static and an earlier Escape leaves it true. The single
	/// frame both builds the scene and runs every script's Start.
	/// </summary>
	static void Load (string scene) {
		said.Clear ();
		Engine.quit = false;
		SceneManager.LoadScene (scene);
		Engine.Frame ();
	}

	/// <summary>
	/// With no keys given, each frame holds nothing, so a key held in the frame before counts as
	/// released.
	/// </summary>
	static void Play (int frames, params KeyCode[] keys) {
		for (int i = 0; i < frames; i++) Engine.Frame (keys);
	}

	// A press, then a frame with no key held.
	static void Press (KeyCode key) {
		// GetKeyDown is true only in the frame where a key is newly held. Without the empty frame,
		// a second press of the same key would not count, and a scene the press asks for would not
		// yet be built.
		Engine.Frame (key);
		Engine.Frame ();
	}

	// The bat flies that way, flapping every 40 frames to hold its height.
	static void Fly (KeyCode way, int frames) {
		// Up is held on frames 0, 40, 80 and so on. Each time it is a new press, because the frame
		// before held only the direction key.
		for (int i = 0; i < frames; i++) Engine.Frame (i % 40 == 0 ? new[] { KeyCode.UpArrow, way } : new[] { way });
	}

	/// <summary>
	/// Destroyed objects leave Engine.objects at the end of a frame, so null means destroyed or
	/// never built. Hidden objects are still found.
	/// </summary>
	static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name); }

	[Fact]
	public void Menu_PlaysItsMusic_ReturnLoadsNivel_ILoadsIntroducion () {
		Load ("Menu");
		Assert.Contains ("play menuMusic", said);
		Press (KeyCode.Return);
		Assert.Equal ("Nivel", Engine.scene);
		Load ("Menu");
		Press (KeyCode.I);
		Assert.Equal ("Introducion", Engine.scene);
	}

	[Fact]
	public void Introducion_PlaysItsMusic_EscapeQuits_ReturnLoadsNivel () {
		Load ("Introducion");
		Assert.Contains ("play musicaInicio", said);
		Press (KeyCode.Escape);
		Assert.True (Engine.quit);
		// Engine.quit does not stop Engine.Frame, so the scene keeps running after Escape.
		Press (KeyCode.Return);
		Assert.Equal ("Nivel", Engine.scene);
	}

	[Fact]
	public void Inicio_FirstReturnShowsTheCard_SecondLoadsNivel_EscapeQuits () {
		Load ("Inicio");
		Assert.Contains ("play musicaInicio", said);
		Press (KeyCode.Escape);
		Assert.True (Engine.quit);
		Press (KeyCode.Return);
		Assert.Equal ("(0, 1)", Find ("Instrucciones").transform.position.ToString ());
		Assert.Equal ("Inicio", Engine.scene);
		Press (KeyCode.Return);
		Assert.Equal ("Nivel", Engine.scene);
	}

	[Fact]
	public void Bat_StaysUntilTheFirstUp_ThenFlapsFallsAndFliesFacingItsWay () {
		Load ("Nivel");
		var bat = Find ("Murcielago");
		var body = bat.GetComponent<Rigidbody2D> ();
		Play (5, KeyCode.LeftArrow);
		Assert.Equal ((0f, 0f), (body.velocity.x, body.velocity.y));
		// The empty frame releases Left, so that Left is counted as newly held alongside the first
		// Up.
		Play (1);
		Play (1, KeyCode.UpArrow, KeyCode.LeftArrow);
		Assert.Equal ((-5f, 4f, -1f), (body.velocity.x, body.velocity.y, bat.transform.localScale.x));
		Assert.Contains ("animate Murcielago vuela", said);
		Assert.Contains ("play sonidoAleteo", said);
		Play (10, KeyCode.RightArrow);
		Assert.Equal ((5f, 1f), (body.velocity.x, bat.transform.localScale.x));
		// Engine.Move takes 9.81 × 0.02 ≈ 0.196 off velocity.y every frame.
		Assert.True (body.velocity.y < 4f);
	}

	[Fact]
	public void Bat_LeftAndRightHeldTogether_KeepItsCourse () {
		Load ("Nivel");
		var body = Find ("Murcielago").GetComponent<Rigidbody2D> ();
		Fly (KeyCode.RightArrow, 5);
		Play (5, KeyCode.LeftArrow, KeyCode.RightArrow);
		Assert.Equal (5f, body.velocity.x);
	}

	[Fact]
	public void Echo_SendsEightWavesPastTheBat_AndAWaveThatHitsLeavesAGlow () {
		Load ("Nivel");
		Play (1, KeyCode.Space);
		Play (2);
		Assert.Contains ("play sonidoEco", said);
		var ways = Engine.objects.Where (o => o.layer == 12).Select (o => o.GetComponent<Rigidbody2D> ().velocity)
			.Select (v => (Math.Sign (v.x), Math.Sign (v.y)));
		Assert.Equal (new[] { (0, 1), (0, -1), (1, 0), (-1, 0), (1, 1), (1, -1), (-1, 1), (-1, -1) }, ways);
		Play (3);
		Assert.Null (Find ("disparo3"));
		Assert.Contains (Engine.objects, o => o.name == "Brillo" && Math.Abs (o.transform.position.x - Find ("Manzana").transform.position.x) < 1f);
	}

	[Fact]
	public void Glow_TheBatTouchesGoes_EachDimsTheLight_AllGoWhenItIsOut () {
		Load ("Nivel");
		var light = GameObject.FindGameObjectWithTag ("luz").GetComponent<Light> ();
		Play (1, KeyCode.Space);
		Play (10);
		// Glows are counted by their "new Brillo" reports, because destroyed glows are no longer
		// in the list.
		Assert.Equal (4, said.Count (s => s.StartsWith ("new Brillo")));
		Assert.Single (Engine.objects, o => o.name == "Brillo");
		Assert.Equal (1f, light.intensity);
		Play (1);
		Assert.Equal (0.9f, light.intensity, 0.001f);
		Play (50);
		Assert.True (light.intensity <= 0f);
		Assert.DoesNotContain (Engine.objects, o => o.name == "Brillo");
	}

	[Fact]
	public void Damage_TakesAHeartATouch_TheThirdHidesTheBatAndLoadsGameOver () {
		Load ("Nivel");
		// The bat moves 5 × 0.02 = 0.1 per frame. Its box overlaps the spike once |x − 2| < 1,
		// that is x > 1, which it reaches from −6 after about 70 frames.
		Fly (KeyCode.RightArrow, 72);
		Assert.Null (Find ("corazon1"));
		Assert.NotNull (Find ("corazon2"));
		// Backing off one unit ends the overlap. Engine sends OnTriggerEnter2D only for a pair
		// that was not touching in the frame before, so each new approach counts as a fresh hit.
		Fly (KeyCode.LeftArrow, 10);
		Fly (KeyCode.RightArrow, 10);
		Assert.Null (Find ("corazon2"));
		Fly (KeyCode.LeftArrow, 10);
		Fly (KeyCode.RightArrow, 10);
		Assert.Contains ("destroy corazon3", said);
		Assert.Contains ("hide Murcielago", said);
		Play (1);
		Assert.Equal ("GameOver", Engine.scene);
	}

	[Fact]
	public void Apple_TheBatTouchesIsTakenAndCounted () {
		// The apple count is static, so it is zeroed here to keep other tests' apples out.
		Control.contadorManzanas = 0;
		Load ("Nivel");
		// The apple at −4 overlaps once x > −5, about 10 frames from −6.
		Fly (KeyCode.RightArrow, 20);
		Assert.Null (Find ("Manzana"));
		Assert.Equal (1, Control.contadorManzanas);
	}

	[Fact]
	public void Goal_LoadsTheEnd_WhichShowsTheApplesTaken_ThenEscapeQuits_ReturnLoadsMenu () {
		Control.contadorManzanas = 0;
		Load ("Nivel");
		// The goal at 10 overlaps once x > 9, about 150 frames from −6, after passing the apple
		// and the spike on the way.
		Fly (KeyCode.RightArrow, 160);
		Assert.Equal ("TheEnd", Engine.scene);
		Assert.Contains ("play musicaEnd", said);
		// A copy of the digit prefab "1" placed at posNum, (0, 1).
		Assert.Contains ("new 1 (0, 1)", said);
		Assert.Equal (0, Control.contadorManzanas);
		Press (KeyCode.Escape);
		Assert.True (Engine.quit);
		Press (KeyCode.Return);
		Assert.Equal ("Menu", Engine.scene);
	}

	[Fact]
	public void TheEnd_ShowsNoDigitForMoreThanNineApples () {
		// The digit fields cover only 0 to 9, so ten apples give no copy.
		Control.contadorManzanas = 10;
		Load ("TheEnd");
		Assert.DoesNotContain (said, s => s.StartsWith ("new"));
	}

	[Fact]
	public void Nivel_EscapeGoesBackToInicio () {
		Load ("Nivel");
		Press (KeyCode.Escape);
		Assert.Equal ("Inicio", Engine.scene);
	}

	[Fact]
	public void GameOver_PlaysItsMusic_ResetsTheApples_EscapeQuits_ReturnLoadsMenu () {
		Control.contadorManzanas = 3;
		Load ("GameOver");
		Assert.Contains ("play musicaGameOver", said);
		Assert.Equal (0, Control.contadorManzanas);
		Press (KeyCode.Escape);
		Assert.True (Engine.quit);
		Press (KeyCode.Return);
		Assert.Equal ("Menu", Engine.scene);
	}

	[Fact]
	public void Camera_HoldsAtMinusThree_FollowsTheBatRightOfIt_AndGoesBackWhenTheBatIsGone () {
		Load ("Nivel");
		var bat = Find ("Murcielago");
		var camera = Find ("Camara").transform;
		Fly (KeyCode.RightArrow, 20);
		// After 20 frames the bat is near −4, still left of −3, so the camera holds.
		Assert.Equal (-3f, camera.position.x, 0.001f);
		Fly (KeyCode.RightArrow, 60);
		Assert.InRange (camera.position.x, -2.9f, bat.transform.position.x);
		UnityEngine.Object.Destroy (bat);
		Play (200);
		// Destroying the bat takes effect at the end of the next frame; 200 frames are left for
		// the camera to return to −3.
		Assert.Equal (-3f, camera.position.x, 0.01f);
	}
}
