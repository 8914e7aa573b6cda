using UnityEngine;

public class BubbleScript : MonoBehaviour {
	
	float maxY = 20f;
	
	// Use this for initialization
	void Start () {
		// Adds a random horizontal offset of up to one unit on spawn, so bubbles do not rise in a
		// straight column.
		this.transform.Translate(new Vector3(Random.Range(-1f,1f),0,0));
	}
	
	// Update is called once per frame
	void Update () {
		// Rises by 4 to 8 units per second with a random sideways wobble.
		this.transform.Translate(new Vector3(Random.Range(-1f,1f),Random.Range(8f,4f),0) * Time.deltaTime);
		if(this.transform.position.y > maxY){
			// Destroys the parent object, so this bubble must always be spawned as a child of its
			// prefab root.
			Destroy(this.transform.parent.gameObject);
		}
	}
}
