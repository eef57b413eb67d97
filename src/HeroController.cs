/*
 * Moves a 2D player character using boolean flags that UI buttons set through the public Move and
 * Jump methods. Each frame, Update reads those flags to translate the hero transform, starts jumps
 * through the rigidbody and copies the state into Animator bools. Collision and trigger callbacks
 * set grounded, stun, drug, mushroom and water state by tag, and water changes gravity, mass and
 * speeds. A stun counts Timer down from OldTime, then respawns the hero at SpawnPoint with speeds
 * restored.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HeroController : MonoBehaviour {

	public Animator _anim;
	public Transform _hero;
	public GameObject SpawnPoint;
	public GameObject waterMaska;

	public Image respawnImage;

	public bool run;
	public float speed = 3f;        
	public float speedleft = -3f; 
	public float jumpspeed = 3f;

	public Rigidbody2D rig;

	public bool grounded;
	public bool drug;
	public bool stun;
	public bool jumpingMashroom;
	public float jumpingspeed;

	public bool moveright;             
	public bool moveleft;            
	public bool jump; 

	public bool allstunverible;
	public float Timer;
	public float OldTime=2f;

	public bool water;
	public bool MusicPlatform;

	void Start () {
		// Time.timeScale carries over between scenes, so it is set back to 1 here in case the
		// scene was loaded while paused.
		Time.timeScale = 1;

		Timer = OldTime;

	rig = GetComponent<Rigidbody2D>();
	_anim = GetComponent<Animator>();
	
	}
	
	// Update is called once per frame
	void Update () {

		//bris for movement
		if (moveright) {
			_hero.transform.eulerAngles = new Vector2(0, 0);
			_anim.SetBool ("run", true);
			_hero.transform.Translate (Vector3.right * speed * Time.deltaTime);
		}else {
			_anim.SetBool ("run", false);
		} 
		if (moveleft) {
			_hero.transform.eulerAngles = new Vector2(0, -180);
			_anim.SetBool ("runLeft", true);
			// Translate works in local space, and the -180 Y rotation turns local right into world
			// left. With speedleft -5 the local step is +5 per second, which moves the hero left
			// in the world.
			_hero.transform.Translate (Vector3.left * speedleft * Time.deltaTime);
		}else {
			_anim.SetBool ("runLeft", false);
		}


		//for jump
		if (jump && grounded) {

			_anim.SetBool ("runLeft", false);
			_anim.SetBool ("run", false);
			// Clearing grounded at once makes the jump fire only once, until a collision callback
			// sets grounded again.
			grounded = false;
			rig.velocity=new Vector2(0f,jumpspeed);
			GetComponent<MusicControll>()._jump.Play();
		}
		if (!grounded) {
			// Clearing jump while airborne means the hero does not jump again on landing; Jump()
			// has to be called again.
			jump = false;
			_anim.SetBool ("jump", true);
			_anim.SetBool ("run", false);
			_anim.SetBool ("runLeft", false);
		}else {
			_anim.SetBool ("jump", false);
		}

		if (drug) {
			_anim.SetBool ("drug", true);
		}else {
			_anim.SetBool ("drug", false);
		}

		//for stun
		if (stun) {
			// Speeds are zeroed on every stunned frame, so held buttons cannot move the hero.
			MoveVaribleStop ();
			_anim.SetBool ("stun", true);
			// With OldTime 2, the hero respawns after about two seconds of stun and the timer is
			// reset for the next stun.
			Timer -= Time.deltaTime;
			if (Timer <=0) {
				StartCoroutine (ShowRespawnImage ());
				PosRespawn ();
				Timer = OldTime;
			}
		}else {
			_anim.SetBool ("stun", false);
		}

		//mashroom
		if (jumpingMashroom) {
			// Vertical velocity is set on every frame inside the mushroom trigger, replacing both
			// gravity and horizontal velocity.
			rig.velocity=new Vector2(0f,jumpingspeed);
		}
	
	}
	//bris for movement
	//stop all variable
	public void MoveVaribleStop(){
		jumpspeed = 0; 
		speed = 0;             
		speedleft = 0;
	}
	//resum move in variable
	public void MoveVeribleResum(){
		// Restores fixed values, not the inspector defaults of 3 and -3.
		jumpspeed = 30; 
		speed = 5;             
		speedleft = -5;
	}

	public void MoveRight(){
		moveright = true;
	}

	public void MoveRightStop(){
		moveright = false;
	}

	public void MoveLeft(){
		moveleft=true;
	}

	public void MoveLeftStop(){
		moveleft=false;
	}

	public void Jump(){
		jump = true;
	}

	public void JumpStop(){
		jump = false;
	}


	/// <summary>
	/// The Stay callback sets grounded again on every physics step while contact lasts.
	/// </summary>
	void OnCollisionStay2D(Collision2D coll){
		if (coll.gameObject.tag == "ground") {
			grounded = true;
		}

		if(coll.gameObject.tag == "platform"){
			MusicPlatform = true;
			grounded = true;

		}
	}
	void OnCollisionEnter2D(Collision2D coll){
	
	}
	void OnCollisionExit2D(Collision2D coll){
		if (coll.gameObject.tag == "ground") {
			grounded = false;
		}
		if(coll.gameObject.tag == "platform"){
			MusicPlatform = false;
			grounded = false;

		}

	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "ground") {
			drug = true;
		}
		if (other.gameObject.tag == "mashroom") {
			jumpingMashroom = true;
		}
		
		if (other.gameObject.tag == "enemy") {        
			stun = true;
		}

		if (other.gameObject.tag == "BeeSound") {        
			GetComponent<MusicControll>().PlayBee=true;
		}

		if (other.gameObject.tag == "Water") {        
			GetComponent<MusicControll>().WaterPlay=true;
		}

	}
	void OnTriggerStay2D(Collider2D other){
		if (other.gameObject.tag == "Water") {
			// Reapplied each step while in water; OnTriggerExit2D sets gravity back to 5 and mass
			// back to 2.
			rig.gravityScale = 0.5f;
			rig.mass = 3;
			speed = 1;
			speedleft = -1;
			waterMaska.SetActive(true);
		}


	}

	void OnTriggerExit2D(Collider2D other){
		// Leaving any trigger clears both flags, whatever its tag.
		drug = false;
		jumpingMashroom = false;
		if (other.gameObject.tag == "Water") {
			speed = 5;
			speedleft = -5;
			rig.gravityScale=5;
			rig.mass = 2;
			waterMaska.SetActive(false);
		}

		if (other.gameObject.tag == "BeeSound") {        
			GetComponent<MusicControll>().PlayBee=false;
		}

		if (other.gameObject.tag == "Water") {        
			GetComponent<MusicControll>().WaterPlay=false;
		}


	}




	//enemy
	public void AllstunVarible(){
		stun = false;
	}

	public void PosRespawn(){
		MoveVeribleResum ();
		AllstunVarible ();
		// The Vector2 converts to a position with z set to 0.
		transform.position=new Vector2(SpawnPoint.transform.position.x,SpawnPoint.transform.position.y);
	}
	
	IEnumerator ShowRespawnImage() {
		respawnImage.gameObject.SetActive (true);
		// WaitForSeconds uses scaled time, so the image stays shown for as long as the game is
		// paused.
		yield return new WaitForSeconds (5);
		respawnImage.gameObject.SetActive (false);
	}


}
