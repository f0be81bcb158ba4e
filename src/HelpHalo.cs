/*
 * Grows the halo to 256 by 256 while fading it out over 1.5 seconds, and both tweens loop forever.
 */
using UnityEngine;

public class HelpHalo : MonoBehaviour {
	// Use this for initialization
	void Start () {
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(256,1,256),"time",1.5f,"looptype",iTween.LoopType.loop));
		iTween.FadeTo(gameObject,iTween.Hash("alpha",0,"time",1.5f,"looptype",iTween.LoopType.loop));
	}
}
