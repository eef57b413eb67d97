/*
 * Builds the level's objects in code, adds their scripts and sets the fields the Inspector would
 * set, then sends Awake and Start to every object. Main hands each line of standard input to Do.
 * Do can advance frames, which runs Update on active objects and then the coroutines. It can also
 * send a 2D trigger or collision message to the hero, or call a public method written as
 * "Script.Method". After each command it returns "quit" or a one-line summary from State. All of
 * this works on static state shared with the engine, so Build clears that state before it builds
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for one level: builds its objects with the scripts on them, wires what the
/// Inspector sets, and runs frames and events from standard input, one command a line.
/// </summary>
public static class Example {

	/// <summary>
	/// Loading this name through onLoad runs Build again and replaces every object; loading any
	/// other name only changes loadedLevelName.
	/// </summary>
	public const string Level = "Level1";
	public static GameObject hero, pauseMenu;
	public static Dictionary<string, AudioSource> sounds;
	public static bool quit;

	static void Main () {
		Build ();
		string line;
		// The loop stops at the end of input or after a command sets quit; that command's "quit"
		// line is printed first.
		while (!quit && (line = Console.ReadLine ()) != null) {
			Console.WriteLine (Do (line));
		}
	}

	public static void Build () {
		Application.onLoad = name => { if (name == Level) Build (); };
		Application.onQuit = () => quit = true;
		Application.loadedLevelName = Level;
		// The GameObject constructor adds each object to all, so without these clears a rebuild
		// would keep the old level's objects and coroutines running.
		GameObject.all.Clear ();
		MonoBehaviour.routines.Clear ();
		GameObject spawn = new GameObject ("SpawnPoint");
		spawn.transform.position = new Vector2 (-5, 0);
		GameObject waterMaska = new GameObject ("WaterMaska");
		Image respawnImage = new GameObject ("RespawnImage").AddComponent<Image> ();
		pauseMenu = new GameObject ("PauseMenu");
		// These start inactive, so Do skips their Update, but they still get Awake and Start
		// below, which ignore activeSelf.
		waterMaska.SetActive (false);
		respawnImage.gameObject.SetActive (false);
		pauseMenu.SetActive (false);
		new GameObject ("Pause").AddComponent<Pause> ()._PauseMenu = pauseMenu.AddComponent<Image> ();
		new GameObject ("MainMenu").AddComponent<MainMenu> ();

		hero = new GameObject ("Hero");
		hero.tag = "Player";
		Rigidbody2D rig = hero.AddComponent<Rigidbody2D> ();
		rig.gravityScale = 5;
		rig.mass = 2;
		hero.AddComponent<Animator> ();
		HeroController controller = hero.AddComponent<HeroController> ();
		controller._hero = hero.transform;
		controller.SpawnPoint = spawn;
		controller.waterMaska = waterMaska;
		controller.respawnImage = respawnImage;
		controller.jumpingspeed = 20;
		MusicControll music = hero.AddComponent<MusicControll> ();
		// Each of the four names gets its own AudioSource on the hero, so State and the tests can
		// see which sounds play; ToDictionary throws on a repeated name.
		sounds = new[] { "jump", "bee", "water", "platform" }.ToDictionary (n => n, n => hero.AddComponent<AudioSource> ());
		music._jump = sounds["jump"];
		music._bee = sounds["bee"];
		music._water = sounds["water"];
		music._platform = sounds["platform"];
		hero.AddComponent<left_move> ();
		hero.AddComponent<right_move> ();

		quit = false;
		// Every object gets Awake before any gets Start; the snapshot keeps objects created by
		// these handlers from changing the loop.
		foreach (string message in new[] { "Awake", "Start" }) {
			foreach (GameObject go in GameObject.all.ToArray ()) {
				go.SendMessage (message);
			}
		}
	}

	/// <summary>Runs one command and returns the line to print.</summary>
	public static string Do (string line) {
		string[] words = line.Split (' ');
		int frames;
		// A second word that is not an integer falls through to Call and is reported as not
		// understood; zero or a negative count runs no frames.
		if (words.Length == 2 && words[0] == "frames" && int.TryParse (words[1], out frames)) {
			for (int i = 0; i < frames; i++) {
				// With timeScale 1 a frame lasts 1/60 s, so 60 frames make a second; with
				// timeScale 0 no time passes and WaitForSeconds do not count down.
				Time.deltaTime = Time.timeScale / 60;
				foreach (GameObject go in GameObject.all.ToArray ()) {
					if (go.activeSelf) go.SendMessage ("Update");
				}
				MonoBehaviour.StepCoroutines ();
			}
		} else if (words.Length == 2 && Regex.IsMatch (words[0], "^On(Trigger|Collision)(Enter|Stay|Exit)2D$")) {
			// The other object joins GameObject.all and is tagged with the word, so
			// "OnTriggerEnter2D Water" meets an object tagged "Water". Trigger messages get a
			// Collider2D on it and collision messages get a Collision2D.
			GameObject other = new GameObject (words[1]) { tag = words[1] };
			hero.SendMessage (words[0], words[0].StartsWith ("OnTrigger") ? other.AddComponent<Collider2D> () : new Collision2D { gameObject = other });
		} else if (!Call (line)) {
			return "not understood: " + line;
		}
		return quit ? "quit" : State ();
	}

	//as a UI Button or an EventTrigger calls a public method of a script
	static bool Call (string line) {
		string[] names = line.Split ('.');
		if (names.Length != 2) return false;
		// The search takes the first component whose type name matches, in creation order;
		// DeclaredOnly keeps inherited members such as GetComponent from being called.
		Component script = GameObject.all.SelectMany (g => g.components).FirstOrDefault (c => c.GetType ().Name == names[0]);
		MethodInfo method = script?.GetType ().GetMethod (names[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (method == null) return false;
		// A method with one parameter gets an empty BaseEventData, the way an EventTrigger passes
		// one; a method with none gets null.
		method.Invoke (script, method.GetParameters ().Length == 1 ? new object[] { new BaseEventData () } : null);
		return true;
	}

	static string State () {
		HeroController h = hero.GetComponent<HeroController> ();
		Animator anim = hero.GetComponent<Animator> ();
		Vector3 p = hero.transform.position;
		Vector2 v = h.rig.velocity;
		// The invariant culture makes the decimal point a dot; 0.## prints 1.5 as "1.5" and 3 as
		// "3". anim lists only the bools that are true, and sounds lists only the sources that are
		// playing.
		return FormattableString.Invariant ($"level={Application.loadedLevelName} timeScale={Time.timeScale} position=({p.x:0.##},{p.y:0.##}) velocity=({v.x:0.##},{v.y:0.##}) facing={hero.transform.eulerAngles.y} speed={h.speed} grounded={h.grounded} stun={h.stun} anim={string.Join (",", anim.bools.Where (b => b.Value).Select (b => b.Key))} played={anim.played} sounds={string.Join (",", sounds.Where (s => s.Value.isPlaying).Select (s => s.Key))} pause={pauseMenu.activeSelf} waterMask={h.waterMaska.activeSelf} respawn={h.respawnImage.gameObject.activeSelf}");
	}
}
