/*
 * Loads the tip texture for nextHonor+1, so nextHonor 2 loads Honor/Tips/cj3. The tip moves 40
 * units toward negative z while scaling up, then after a second moves back, shrinks to zero and
 * destroys itself.
 */
using UnityEngine;

public class honorTips : MonoBehaviour {
	void Start () {
		transform.Find("honorTips").renderer.material.mainTexture = ((Resources.Load("Honor/Tips/cj"+(Main.main.nextHonor+1)))as Texture2D);
		iTween.MoveAdd(gameObject, new Vector3(0,0,-40),1f);
		iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3(1,1,1),"oncomplete","Back"));
	}
	
	private void Back()
	{
		iTween.MoveAdd(gameObject, iTween.Hash("amount", new Vector3(0.0f, 0.0f, 40.0f),"delay",1));
		iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3(0,0,0),"delay",1,"oncomplete", "Die"));
	}
	
	private void Die()
	{
		Destroy(gameObject);
	}
}
