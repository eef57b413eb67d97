/*
 * Button handlers that load the "MenuLvL" scene or quit the application.
 */
using UnityEngine;



public class MainMenu : MonoBehaviour {



	public void MenuSelected(){
		Application.LoadLevel ("MenuLvL");
	}

	public void Exit(){
		Application.Quit ();
	}
}
