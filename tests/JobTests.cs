/*
 * Each test drives the example's level with the same command lines a user would type, then checks
 * the hero's fields, animator bools and sounds. The fields are read directly or through the short
 * helpers. Commands go through Example.Do, so frames, messages and method calls run just as they
 * do from standard input. Every test starts from a rebuilt level. Time.timeScale is a static that
 * Build does not reset, so tests that pause must leave it at 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the example's level with the commands that a user types, a test a job; one class, so the
/// tests, which share the engine's static state, run one after another.
/// </summary>
public class JobTests {

	/// <summary>
	/// xUnit makes a new instance for each test, so this rebuild runs before every test.
	/// </summary>
	public JobTests () {
		Example.Build ();
	}

	/// <summary>
	/// These read Example.hero each time, so after a reload rebuilds the level they see the new
	/// hero.
	/// </summary>
	static HeroController Hero => Example.hero.GetComponent<HeroController> ();
	static Vector3 Position => Example.hero.transform.position;
	/// <summary>
	/// This throws KeyNotFoundException if the script never set that bool.
	/// </summary>
	static bool Anim (string name) => Example.hero.GetComponent<Animator> ().bools[name];
	static bool Sound (string name) => Example.sounds[name].isPlaying;

	/// <summary>
	/// Select is lazy; ToList forces every command to run in order, and only the last output is
	/// returned.
	/// </summary>
	static string Run (params string[] commands) => commands.Select (Example.Do).ToList ().Last ();

	[Fact]
	public void MainMenuLoadsTheMenuLevelAndQuits () {
		Run ("MainMenu.MenuSelected");
		Assert.Equal ("MenuLvL", Application.loadedLevelName);
		Assert.Equal ("quit", Run ("MainMenu.Exit"));
		Assert.True (Example.quit);
	}

	[Fact]
	public void PauseStopsTimeUntilItIsTurnedOff () {
		// While timeScale is 0, Do gives each frame a deltaTime of 0; the test expects the ten
		// frames after MoveRight to leave x at 0, and two frames after PauseOFF to move it right.
		Run ("OnCollisionStay2D ground", "Pause.PauseON", "frames 1", "HeroController.MoveRight", "frames 10");
		Assert.True (Example.pauseMenu.activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (0, Position.x);
		Run ("Pause.PauseOFF", "frames 2");
		Assert.False (Example.pauseMenu.activeSelf);
		Assert.Equal (1, Time.timeScale);
		Assert.True (Position.x > 0);
	}

	[Fact]
	public void PauseMenuRestartsTheLevelOrLoadsTheMenu () {
		// RestartScene is expected to reload Level1, which runs Build through onLoad, so the
		// checks that follow see a fresh hero.
		Run ("HeroController.MoveRight", "frames 30", "Pause.PauseON", "frames 1", "Pause.RestartScene");
		Assert.Equal (0, Position.x);
		Assert.False (Hero.moveright);
		Assert.False (Example.pauseMenu.activeSelf);
		Assert.Equal (1, Time.timeScale);
		Run ("Pause.PauseON", "frames 1", "Pause.LoadMenu");
		Assert.Equal ("MenuLvL", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void RunsRightAndLeftWhileTheButtonIsHeld () {
		Run ("OnCollisionStay2D ground", "HeroController.MoveRight", "frames 60");
		Assert.Equal (3, Position.x, 3);
		Assert.Equal (0, Example.hero.transform.eulerAngles.y);
		Assert.True (Anim ("run"));
		Run ("HeroController.MoveRightStop", "frames 10");
		Assert.Equal (3, Position.x, 3);
		Assert.False (Anim ("run"));
		Run ("HeroController.MoveLeft", "frames 30");
		Assert.Equal (1.5, Position.x, 3);
		// Under the stub's Translate, a yaw of -180 gives cos = -1, so a move along the local +x
		// axis lowers x; for example, 30 frames take x from 3 to 1.5.
		Assert.Equal (-180, Example.hero.transform.eulerAngles.y);
		Assert.True (Anim ("runLeft"));
	}

	[Fact]
	public void JumpsOnlyFromTheGround () {
		Run ("OnCollisionStay2D ground", "HeroController.Jump", "frames 1");
		Assert.Equal (new Vector2 (0, Hero.jumpspeed), Hero.rig.velocity);
		Assert.True (Sound ("jump"));
		Assert.True (Anim ("jump"));
		// No physics runs, so the jump velocity would stay unless it is cleared here; the second
		// Jump has no new ground message before it.
		Hero.rig.velocity = new Vector2 (0, 0);
		Run ("HeroController.Jump", "frames 1");
		Assert.Equal (0, Hero.rig.velocity.y);
		Assert.False (Hero.jump);
	}

	[Fact]
	public void GroundTriggerSetsDrugUntilAnyTriggerIsLeft () {
		Run ("OnTriggerEnter2D ground", "frames 1");
		Assert.True (Anim ("drug"));
		// Leaving a trigger with another tag is still expected to clear drug.
		Run ("OnTriggerExit2D BeeSound", "frames 1");
		Assert.False (Anim ("drug"));
	}

	[Fact]
	public void MushroomLaunchesEveryFrameUntilItIsLeft () {
		Run ("OnTriggerEnter2D mashroom", "frames 1");
		// Clearing the velocity shows whether the mushroom sets it again on the next frame.
		Hero.rig.velocity = new Vector2 (0, 0);
		Run ("frames 1");
		Assert.Equal (new Vector2 (0, 20), Hero.rig.velocity);
		Run ("OnTriggerExit2D mashroom");
		Hero.rig.velocity = new Vector2 (0, 0);
		Run ("frames 1");
		Assert.Equal (0, Hero.rig.velocity.y);
	}

	[Fact]
	public void WaterSlowsTheHeroAndPlaysItsSound () {
		Run ("OnTriggerEnter2D Water", "OnTriggerStay2D Water", "frames 1");
		// The arrays are compared element by element with exact float equality.
		Assert.Equal (new float[] { 1, -1, 0.5f, 3 }, new[] { Hero.speed, Hero.speedleft, Hero.rig.gravityScale, Hero.rig.mass });
		Assert.True (Hero.waterMaska.activeSelf);
		Assert.True (Sound ("water"));
		Run ("OnTriggerExit2D Water", "frames 1");
		Assert.Equal (new float[] { 5, -5, 5, 2 }, new[] { Hero.speed, Hero.speedleft, Hero.rig.gravityScale, Hero.rig.mass });
		Assert.False (Hero.waterMaska.activeSelf);
		Assert.False (Sound ("water"));
	}

	[Fact]
	public void EnemyStunsThenTheHeroRespawns () {
		// Frames last 1/60 s here. The checks place the end of the stun within 122 frames, and the
		// hiding of the respawn image between frames 412 and 422.
		Run ("OnTriggerEnter2D enemy", "frames 60");
		Assert.True (Hero.stun);
		Assert.True (Anim ("stun"));
		Assert.Equal (new float[] { 0, 0, 0 }, new[] { Hero.speed, Hero.speedleft, Hero.jumpspeed });
		Run ("frames 62");
		Assert.False (Hero.stun);
		// The cast drops z, so only x and y are compared with the spawn point.
		Assert.Equal (new Vector2 (-5, 0), (Vector2)Position);
		Assert.Equal (new float[] { 5, -5, 30 }, new[] { Hero.speed, Hero.speedleft, Hero.jumpspeed });
		Assert.True (Hero.respawnImage.gameObject.activeSelf);
		Run ("frames 290");
		Assert.True (Hero.respawnImage.gameObject.activeSelf);
		Run ("frames 10");
		Assert.False (Hero.respawnImage.gameObject.activeSelf);
	}

	[Fact]
	public void BeesPlayWhileInTheirTrigger () {
		Run ("OnTriggerEnter2D BeeSound", "frames 1");
		Assert.True (Sound ("bee"));
		Run ("OnTriggerExit2D BeeSound", "frames 1");
		Assert.False (Sound ("bee"));
	}

	[Fact]
	public void MusicPlatformGroundsTheHeroAndPlays () {
		Run ("OnCollisionStay2D platform", "frames 1");
		Assert.True (Hero.grounded);
		Assert.True (Sound ("platform"));
		Run ("OnCollisionExit2D platform", "frames 1");
		Assert.False (Hero.grounded);
		Assert.False (Sound ("platform"));
	}

	[Fact]
	public void HoldButtonsPushThePlayer () {
		// The starting vertical velocity of 3 should survive the buttons, which are expected to
		// set only the horizontal part.
		Hero.rig.velocity = new Vector2 (0, 3);
		Run ("left_move.pressed", "frames 1");
		Assert.Equal (new Vector2 (-10, 3), Hero.rig.velocity);
		Assert.Equal (180, Example.hero.transform.eulerAngles.y);
		Assert.Equal ("run", Example.hero.GetComponent<Animator> ().played);
		Run ("left_move.notpressed", "right_move.pressed", "frames 1");
		Assert.Equal (new Vector2 (10, 3), Hero.rig.velocity);
		Assert.Equal (0, Example.hero.transform.eulerAngles.y);
		Hero.rig.velocity = new Vector2 (0, 0);
		Run ("right_move.notpressed", "frames 1");
		Assert.Equal (new Vector2 (0, 0), Hero.rig.velocity);
	}

	[Fact]
	public void UnknownCommandsAreReportedAndTheRunGoesOn () {
		// These fail in turn for having no dot, having a count that is not a number, naming no
		// script, naming no method, failing the public declared-only lookup, and failing the
		// message pattern.
		foreach (string line in new[] { "jump", "frames x", "Foo.Bar", "HeroController.Nope", "HeroController.Update", "OnFoo2D Water" }) {
			Assert.Equal ("not understood: " + line, Example.Do (line));
		}
		// None of the failed commands may change state, so the hero is still at the origin.
		Assert.StartsWith ("level=Level1 timeScale=1 position=(0,0)", Run ("frames 1"));
	}
}
