/*
 * Moves a tip 30 units along z, fades it out, then destroys it; each step starts from the previous
 * tween's oncomplete.
 */
using UnityEngine;

public class WeaponChangeTips : MonoBehaviour {

	// Use this for initialization
	void Start () {
		iTween.MoveAdd(gameObject, iTween.Hash("amount", new Vector3(0.0f, 0.0f, 30.0f), "oncomplete", "FadeOut"));
	}
	
	private void FadeOut()
	{
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "oncomplete", "Die"));
	}
	
	private void Die()
	{
		Destroy(gameObject);
	}
}
