/*
 * Starts a looping animation as soon as it exists; its Die stops the Anim timer and destroys the
 * object.
 */
using UnityEngine;

public class LeaderLight : AnimObject {
	private void Start () {
		Initialise(10,0.2f,7,LOOPTYPE.Loop);
		StartAnim();
	}
	protected override void Die () {
		CancelInvoke("Anim");
		Destroy(gameObject);
	}
}
