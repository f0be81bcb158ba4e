/*
 * Grows a laser from one halo's rim toward a target insect over about a quarter second, then
 * starts a new halo there.
 */
using UnityEngine;

//闪电部分
public class LineLazer : MonoBehaviour 
{
	private int		bulletRate;
	private float	progress;
	private float   lenghth;
	private InsectBase	targetInsect;
	private Renderer	lineLazerR;
	
	public void Init(InsectBase cInsect, Vector3 start, Vector3 end, float radius, int nRate)
	{
		bulletRate = nRate;
		targetInsect = cInsect;
		lineLazerR = transform.Find("lineLazerS").renderer;
		Vector3 tmp = end- start;
		Vector3 dir = tmp.normalized ;
		transform.position = start + dir * radius;
		transform.forward = dir;
		// The length leaves out one radius at each end: a distance of 100 with radius 5.12 gives
		// (100-10.24)/80 ≈ 1.12.
		lenghth =(tmp.magnitude - radius -radius)/80f;
		lenghth = lenghth<0?0:lenghth;
	}
	void Update ()
	{
		if(progress > 1)
			return;
		
		transform.localScale = new Vector3(1,1,progress * lenghth);
		lineLazerR.material.mainTextureScale = new Vector2(1,progress);
		progress += Time.deltaTime * 4;
		// Runs once, because later frames return at the top, so only one halo is created.
		if(progress > 1)
		{
			LineHaloTarget();
		}
	}
	
	void LineHaloTarget()
	{
		transform.localScale = new Vector3(1,1, lenghth);
		LineHalo.CreateLineNode(bulletRate, targetInsect);
	}
	
	void Die()
	{
		iTween.FadeTo( gameObject, iTween.Hash("alpha", 0, "time", 0.4f,"oncomplete","DelayDie"));
	}
	
	void DelayDie()
	{
		Destroy( gameObject );
	}
}
