/*
 * Returns a pooled particle to its stack after lifeTime. OnEnable reads lifeTime when the object
 * is enabled, so Init must set it before the object is activated.
 */
using UnityEngine;

public class ParticleAutoDie : MonoBehaviour 
{
	private float lifeTime;
	private ObjectsStacks.STACKTYPE particleType;
	
	public void Init(float fLifeTime, Vector3 vPosition, ObjectsStacks.STACKTYPE eParticleType)
	{
		lifeTime = fLifeTime;
		particleType = eParticleType;
		transform.position = new Vector3(vPosition.x, 40, vPosition.z);
	}
	
	void OnEnable()
	{
		Invoke("PushStack", lifeTime);
	}
	
	void PushStack ()
	{
		Main.main.objectsStacks.PushStack( particleType, gameObject);
	}
}
