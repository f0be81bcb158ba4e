/*
 * Bobs a pointer near the left screen edge. Once a second its alpha falls as gold rises, so 100
 * gold gives 0.75; at 200 gold the pointer is destroyed.
 */
using UnityEngine;

public class Hand : MonoBehaviour {
	private Material mat;
	// Use this for initialization
	void Start () {
		mat = renderer.material;
		InvokeRepeating("ChangeAlpha",0,1);
	}
	void Update () {
		if (Main.main == null) return;
		transform.position = new Vector3(-136*GameInfo.aspect,30,-103+Mathf.PingPong(Time.time*20,5));
	}
	private void ChangeAlpha () {
		if ( GameInfo.memberInfo.gold >= 200 ) Destroy (gameObject);
		else mat.color = new Color(1,1,1,1-GameInfo.memberInfo.gold/400f);
	}
}
