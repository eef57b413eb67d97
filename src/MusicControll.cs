using UnityEngine;

/// <summary>
/// The hero's sounds: the jump, and the bee, water and music-platform sounds that play while their
/// flags are set.
/// </summary>
public class MusicControll : MonoBehaviour {

	public AudioSource _jump;
	public AudioSource _bee;
	public AudioSource _water;
	public AudioSource _platform;

	public bool PlayBee;
	public bool WaterPlay;

	void Update () {
		Loop (_bee, PlayBee);
		Loop (_water, WaterPlay);
		Loop (_platform, GetComponent<HeroController>().MusicPlatform);
	}

	//started once while the flag is set, stopped when it is cleared
	void Loop (AudioSource source, bool play) {
		if (play && !source.isPlaying) {
			source.Play ();
		}else if (!play && source.isPlaying) {
			source.Stop ();
		}
	}
}
