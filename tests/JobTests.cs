using UnityEngine;
using Xunit;

public class JobTests {
	
	[Fact] // 5
	public void BackScriptWrapsPastTwelveToTheOtherSide () {
		Engine.Reset(1);
		Transform fish = new GameObject("fish").AddComponent<BackScript>().transform;
		fish.position = new Vector3(12.5f, 3, 0);
		Engine.Frame();
		Assert.Equal(new Vector3(-12, 3, 0), fish.position);
		fish.position = new Vector3(-12.5f, 3, 0);
		Engine.Frame();
		Assert.Equal(12, fish.position.x);
	}
}
