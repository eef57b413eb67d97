/*
 * Handles an on-screen button. Event triggers call pressed and notpressed to set buttonHeld. While
 * it is held, Update sets the Player-tagged object's horizontal velocity to -maxSpeed, keeping its
 * vertical velocity, and plays "run" on this object's Animator.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class left_move : MonoBehaviour,IEventSystemHandler{


public GameObject character;
	public Animator anim;

	bool buttonHeld;
	public float maxSpeed = 10f;

void Start(){
	character = GameObject.FindWithTag("Player");
}

public void pressed(BaseEventData eventData){

	transform.eulerAngles = new Vector2(0,180);
	buttonHeld = true;

}

public void notpressed(BaseEventData eventData){
		buttonHeld = false;
}

public void Update(){
		

		if(buttonHeld){
			
			Debug.Log ("click");

		Rigidbody2D rig = character.GetComponent<Rigidbody2D>();
		rig.velocity = new Vector2(-maxSpeed, rig.velocity.y);
			GetComponent<Animator>().Play ("run");



}
		else{

			Debug.Log ("not click");

		}
}
}
