/*
 * Pooled explosion that plays its animation once, after which Die returns it to the explosion
 * stack.
 */
using UnityEngine;

public class Explosion : AnimObject {
	
	public void Init()
	{
		Initialise(11,0.2f,3,AnimObject.LOOPTYPE.OnceThenDie);
		StartAnim();
	}
	
	protected override void Die() {
		CancelInvoke("Anim");
		Main.main.objectsStacks.PushStack(ObjectsStacks.STACKTYPE.explosion,gameObject);
	}
}
