using UnityEngine;

public class BackgroundScript : MonoBehaviour {
	
	float speedY;
	
	private GameController gc;
	
	// Use this for initialization
	void Start () {
		gc = GameController.Instance;
	}
	
	// Update is called once per frame
	void Update () {
		// Scrolls opposite to the character's rise only while the character is pinned at the top,
		// giving the illusion of climbing.
		if (gc.moveDown)
			speedY = -1*CharacterScript.velocity.y;
		else
			speedY = 0;
		
		if(!gc.gameOver) this.transform.position  += new Vector3(0,speedY,0)*Time.deltaTime;
		
		// Loops this background tile back above the screen once it has scrolled below -16.
		if(this.transform.position.y < -16f){
			this.transform.position = new Vector3(0,24f,9f);
		}
	}
}
