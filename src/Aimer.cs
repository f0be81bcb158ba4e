/*
 * Puts an aiming marker at an empty-click point or locks it onto an insect, sizing it from the
 * insect's scale and shaking it each time. Update follows the target only while it stays within
 * ±Main.XMAX and ±Main.ZMAX; once the target leaves that box, Update calls Reset.
 */
using UnityEngine;

public class Aimer : MonoBehaviour {
	public Transform target;
	
	void DoEmptyClick(Vector3 pos)
	{
		this.transform.position = new Vector3(pos.x,28f,pos.z);
		Reset();
	}
	
	void LockTarget(Transform tTarget)
	{
		target = tTarget;
		float scale = tTarget.GetComponent<InsectBase>().scale;
		this.transform.localScale = new Vector3(1.2f*scale,1,1.2f*scale);
		Shoot();
	}
	
	void Reset()
	{
		target = null;
		iTween.Stop(this.gameObject);
		this.transform.localScale = new Vector3(32,1,32);
		Shoot();
	}
	
	void Shoot()
	{
		// The shake amount is 15% of the current scale, so 4.8 at the default 32.
		iTween.ShakeScale(this.gameObject,0.15f*this.transform.localScale,1f);
	}
	
	// Update is called once per frame
	void Update () {
		if (Main.main == null)
		{
			return;
		}
		if (target != null)
		{
			if (Mathf.Abs(target.position.x) < Main.XMAX)
			{
				if (Mathf.Abs(target.position.z) < Main.ZMAX)
				{
					this.transform.position = target.position;
				}
				else
				{
					Reset ();
				}
			}
			else
			{
				Reset ();
			}
		}
	}
}
