/*
 * A pooled net that collects the untouched insects its trigger covers, then settles bets on them
 * by award after a short timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class Net : AnimObject
{
	public bool bFirst = false;
	public int valueNum;
	private List<InsectBase> coveredInsects = new List<InsectBase>();	
	
	private int InsectCompare(InsectBase a, InsectBase b)
    {  
        return a.award.CompareTo(b.award);
    }  
	
	public void Init(int nValueNum, Vector3 pos, bool bSuper)
	{
		bFirst = true;
		valueNum=nValueNum;
		// A normal net with valueNum 100 gets scale 50+25 = 75.
		float scale = bSuper? 80f : 50f+valueNum*0.25f;
		transform.localScale = new Vector3(scale, 1, scale);
		transform.position= new Vector3(pos.x, 4.0f, pos.z);
		collider.enabled=true;
		
		BoxCollider cBox = collider as BoxCollider;
		cBox.size = bSuper? new Vector3(4,32,4):new Vector3(0.75f, 32, 0.75f);
		// The object is pooled, so a timer left over from an earlier use is cancelled before a new
		// one starts.
		CancelInvoke("StopAttack");
		Invoke("StopAttack", bSuper? 1.5f : 0.25f);
		coveredInsects.Clear();
		if(bSuper)
			Initialise(8, 0.4f, 4, AnimObject.LOOPTYPE.OnceThenDie);
		else
			Initialise(3, 1f, 2, AnimObject.LOOPTYPE.OnceThenDie);
		StartAnim();
	}
	
	void OnTriggerEnter(Collider cCollision)
	{
		if(bFirst)
		{
			bFirst = false;
			iTween.ShakePosition(gameObject, new Vector3(2,0,2), 0.5f);
		}
		
		if(cCollision.gameObject.tag == "Insect")
		{
			InsectBase insect = cCollision.GetComponent<InsectBase>();
			if(insect.bAttacked || insect.bLined)
				return;
			coveredInsects.Add(insect);							
		}
	}
	
	void StopAttack()
	{
		collider.enabled=false;
		if(coveredInsects.Count == 0)
			return;
		// Sorted by award, lowest first, so index 0 has the lowest award.
		coveredInsects.Sort(InsectCompare);
		if(Main.main.goldManager.Bet(valueNum, coveredInsects[0], false))
		{
			// If the first bet succeeds and that award exceeds the count, only that insect is
			// killed; otherwise the first award-many insects get bets. Awards 2,5,8 give two bets;
			// awards 5,6 give one kill.
			if(coveredInsects[0].award > coveredInsects.Count)
			{
				if(!coveredInsects[0].bAttacked && !coveredInsects[0].bLined)
					Main.main.goldManager.Kill(valueNum, coveredInsects[0]);
				return;
			}
			else
			{
				for(int i = 0; i < coveredInsects[0].award; i++)
				{
					if(!coveredInsects[i].bAttacked && !coveredInsects[i].bLined)
						Main.main.goldManager.Bet(valueNum, coveredInsects[i],true);
				}
			}
		}
	}
	
	protected override void Die ()
	{
		CancelInvoke("Anim");
		
		iTween.Stop(gameObject);
		// Goes back to the net pool instead of being destroyed.
		Main.main.objectsStacks.PushStack(ObjectsStacks.STACKTYPE.net, gameObject);
	}
}
