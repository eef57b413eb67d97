/*
 * PauseON and PauseOFF set a flag. On every frame, Update shows the pause menu and freezes time
 * while the flag is set, and hides the menu and resumes time when it is not.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour {

	public Image _PauseMenu;

	private bool _goPause;
	void Awake(){
		
	}

	void Start () {
	
	}

	void Update () {
		
		if (_goPause) {
			_PauseMenu.gameObject.SetActive (true);
			Time.timeScale = 0;
		} else if(!_goPause) {
			_PauseMenu.gameObject.SetActive (false);
			Time.timeScale = 1;
		}

	}

	public void PauseON(){
		_goPause = true;
	}

	public void PauseOFF(){
		_goPause = false;
	}




	public void LoadMenu(){
		Application.LoadLevel ("MenuLvL");
		// Time.timeScale lasts across scene loads, so it is reset to 1 here.
		Time.timeScale = 1;
	}

	public void RestartScene(){
		Application.LoadLevel (Application.loadedLevelName);
		Time.timeScale = 1;
	}

}
