// Starts the game: registers the scenes, loads the Menu, then plays each step typed on standard input:
// the keys held (as KeyCode spells them) and, last, how many frames to hold them (1 where none is given).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register ();
SceneManager.LoadScene ("Menu");
// LoadScene only names the next scene, so this frame builds the Menu and starts its scripts before
// any input is read.
Engine.Frame ();
string line;
while (!Engine.quit && (line = Console.ReadLine ()) != null) {
	var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries).ToList ();
	var frames = 1;
	// A trailing number is the frame count: "RightArrow UpArrow 30" holds both keys for 30 frames,
	// a lone "30" holds none, and zero or less plays no frame.
	if (words.Count > 0 && int.TryParse (words[^1], out var count)) {
		frames = count;
		words.RemoveAt (words.Count - 1);
	}
	// One unknown word drops the whole line, so no frame is played for it.
	var unknown = words.Where (w => !Enum.IsDefined (typeof (KeyCode), w)).ToList ();
	if (unknown.Count > 0) {
		Console.WriteLine ("no key: " + string.Join (" ", unknown));
		continue;
	}
	var keys = words.Select (Enum.Parse<KeyCode>).ToArray ();
	for (int i = 0; i < frames && !Engine.quit; i++)
		Engine.Frame (keys);
	// A scene asked for shows at once, in a frame with no key held.
	if (Engine.next != null && !Engine.quit)
		Engine.Frame ();
	// What the screen shows: where each body and the camera are, which way the bat faces, how bright the light is.
	var state = string.Join (" ", Engine.objects.Where (o => o.active).Select (o =>
		(o.GetComponent<Rigidbody2D> () != null || o.GetComponent<CameraFollow> () != null ? o.name + " " + o.transform.position : "")
		+ (o.GetComponent<Control> () != null ? " escala " + o.transform.localScale.x : "")
		+ (o.GetComponent<Light> () != null ? "luz " + o.GetComponent<Light> ().intensity.ToString ("0.##") : "")).Where (s => s != ""));
	if (state != "")
		Console.WriteLine (state);
}
