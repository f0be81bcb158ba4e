/*
 * Loops a frame animation from Start; Die destroys it and unloads unused assets rather than
 * pooling it.
 */
using UnityEngine;

public class Fall : AnimObject {
	// Use this for initialization
	void Start () {
		Initialise(15,0.1f,8,AnimObject.LOOPTYPE.Loop);	
		StartAnim();
	}
	
	protected override void Die() {
		CancelInvoke("Anim");
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
}
