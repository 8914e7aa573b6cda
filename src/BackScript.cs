using UnityEngine;

/// <summary>
/// Wraps this object horizontally, so anything leaving one side past 12 units reappears at the
/// opposite side.
/// </summary>
public class BackScript : MonoBehaviour {
	
	float returnPosition = 12f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Both checks use the same bound, so an object at exactly 12 or -12 stays put.
		if(this.transform.position.x < -returnPosition){
			this.transform.position = new Vector3(returnPosition,this.transform.position.y,this.transform.position.z);
		}
		if(this.transform.position.x > returnPosition){
			this.transform.position = new Vector3(-returnPosition,this.transform.position.y,this.transform.position.z);
		}
	}
}
