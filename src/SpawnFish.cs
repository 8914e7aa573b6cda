using UnityEngine;

public class SpawnFish : MonoBehaviour {
	
	bool spawned;
	
	private GameController gc;
	
	// Use this for initialization
	void Start () {
		gc = GameController.Instance;
	}
	
	// Update is called once per frame
	void Update () {
		// Triggers a spawn once when this object reaches y = 0.
		if(this.transform.position.y <= 0 && !spawned){
			gc.SpawnFish();
			spawned = true;
		}
	}
}
