/*
 * A pooled bubble: Init resets its colour, since the fade leaves it clear, plays once and fades,
 * and Die returns it to the pool.
 */
using UnityEngine;

public class PaoPao : AnimObject
{
	public void Init()
	{
		renderer.material.color = Color.white;
		Initialise(7, 0.2f, 11, AnimObject.LOOPTYPE.Once);
		StartAnim();
		iTween.FadeTo( gameObject,iTween.Hash("alpha",0,"time",0.5f,"delay", 0.5f, "oncomplete","Die"));
	}
	
	protected override void Die ()
	{
		CancelInvoke("Anim");
		Main.main.objectsStacks.PushStack(ObjectsStacks.STACKTYPE.paopao, gameObject);
	}
}
