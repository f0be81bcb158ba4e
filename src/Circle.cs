/*
 * Spawns a pulsing ring 10 units above an insect, then fades it out and destroys it once the host
 * is attacked.
 */
using UnityEngine;

public class Circle : MonoBehaviour {
	public float maxScale;
	public float minScale;
	public InsectBase host;
	public bool bDying;
	
	public static void CreateNew(InsectBase cHost)
	{
		GameObject circle = Instantiate(Resources.Load("Prefabs/circle")) as GameObject;
		circle.transform.position = cHost.transform.position+Vector3.up*10f;
		circle.GetComponent<Circle>().host = cHost;
		circle.GetComponent<Circle>().minScale = cHost.transform.localScale.x;
		circle.GetComponent<Circle>().maxScale = cHost.transform.localScale.x * 1.5f;
	}

	// Update is called once per frame
	void Update () {
		// The radius runs from minScale to minScale+maxScale, so a host scale of 10 gives 10 up to
		// 25.
		float radius = Mathf.PingPong(Time.time*40f,maxScale)+minScale;
		this.transform.localScale = new Vector3(radius,1,radius);
		// bDying keeps Die from restarting the fade on every later frame.
		if (!bDying && host.bAttacked)
		{
			Die ();
		}
	}
	
	public void Die()
	{
		bDying = true;
		iTween.FadeTo(this.gameObject,iTween.Hash("alpha",0,"time",0.5f,"oncomplete","Die2"));
	}
	
	void Die2()
	{
		Destroy(gameObject);
	}
}
