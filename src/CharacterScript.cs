/*
 * Moves the player character up and down under gravity, and holding the mouse button resets its
 * upward speed every frame. Reaching the floor ends the round. The static velocity is read by the
 * background and fish scripts to scroll the world. A trigger hit sets the controller's isDie flag.
 * After that, input is ignored and the sprite tilts with its vertical speed as it falls.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour {
	
	int velocity0 = 6;
	public static Vector3 velocity = new Vector3(0,6,0);
	Vector3 position = new Vector3(0,.5f,0);
	float gravity = 40;
	float minY = -6.5f;
	
	private GameController gc;
	private Animator anim;
	public AudioClip tabSound;
	public AudioClip collisionSound;
	
	// Use this for initialization
	void Start () {
		gc = GameController.Instance;
		anim = GetComponent<Animator>();
		velocity = new Vector3(0,velocity0,0);
		this.transform.position = position;
	}
	
	// Update is called once per frame
	void Update () {
		if(!gc.gameOver && gc.menu == 2){
			if(this.transform.position.y > minY)
			{
				velocity.y -= gravity * Time.deltaTime;
				this.transform.position += velocity * Time.deltaTime;
				if(!gc.isDie)
				{
					if(Input.GetMouseButton(0))
						velocity = new Vector3(0,velocity0,0);
					
					if(Input.GetMouseButtonDown(0))
						audio.PlayOneShot(tabSound);
				}
				else
				{
					transform.rotation = Quaternion.Euler(0f,0f,velocity.y*5);
				}
			}else if(this.transform.position.y <= minY){
				anim.SetInteger("animation",1);
				gc.EndGame();
				if(!gc.isDie)
					audio.PlayOneShot(collisionSound);
			}
			
			// At y 1 the character is pinned. moveDown then makes scrolling objects move by minus
			// its velocity, so rising looks like the world sinking.
			if(this.transform.position.y>= 1f){
				this.transform.position = new Vector3(0,1f,0);
				gc.moveDown = true;
			}else{
				gc.moveDown = false;
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D obj){
		if(!gc.isDie)
		{
			audio.PlayOneShot(collisionSound);
			velocity = Vector3.zero;
			gc.isDie = true;
			anim.SetInteger("animation",1);
			
			GoogleAnalytics.instance.LogEvent("FapFap", GameController.score.ToString());
		}
	}
	
}
