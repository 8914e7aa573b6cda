/*
 * Swims a fish sideways in a random direction, mirroring its sprite when it moves right. While the
 * character is pinned, it scrolls down with the world, and it is destroyed below y -8.
 */
using UnityEngine;

public class FishScript : MonoBehaviour {
	
	float minY = -8f;
	float speedY;
	
	public float moveSpeed = 2;
	float direction = 1;
	
	private GameController gc;
	public bool spawned;
	public AudioClip sound;

	// Use this for initialization
	void Start () {
		gc = GameController.Instance;
		if(Random.Range(0,2) == 1)
			direction = -1;
		else
			transform.localScale = new Vector3(-1f*transform.localScale.x,transform.localScale.y,transform.localScale.z);
		
	}
	
	// Update is called once per frame
	void Update () {
		if (gc.moveDown)
			speedY = -1*CharacterScript.velocity.y;
		else
			speedY = 0;
		
		transform.position += new Vector3(direction*moveSpeed,speedY,0) * Time.deltaTime;
		if(this.transform.position.y <= minY){
			Destroy(this.gameObject);
		}
		
		// The first time a fish drops to 0.5, it spawns the next fish, scores a point and saves
		// any new best; spawned keeps this to once per fish.
		if(this.transform.position.y <= 0.5f && !spawned){
			gc.SpawnFish();
			spawned = true;
			GameController.score++;
			if(GameController.score > PlayerPrefs.GetInt("score"))
				PlayerPrefs.SetInt("score",GameController.score);
			audio.PlayOneShot(sound);
		}
	}
}
