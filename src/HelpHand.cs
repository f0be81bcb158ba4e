using UnityEngine;

public class HelpHand : MonoBehaviour {
	private Vector3 handPos;
	// Use this for initialization
	void Start () {
		// Keeps the spawn x and z; only z bobs, and y is forced to 60.
		handPos = transform.position;
	}
	// Update is called once per frame
	void Update () {
		if (Main.main == null) return;
		transform.position = new Vector3(handPos.x,60,handPos.z+Mathf.PingPong(Time.time*20,5));
	}
}
