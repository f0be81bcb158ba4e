/*
 * Chains halos across insects of one type and profession. A halo's Die picks the next insect, bets
 * on it and sends a LineLazer to it, and the laser calls CreateLineNode when it arrives. The
 * static tryingConnected counter is shared by the whole chain: it grows with each halo and each
 * refused bet, and the chain ends at 6. DestroyAll resets it.
 */
using UnityEngine;

//连线最后的一个光环
public class LineHalo : AnimObject
{
	public static int tryingConnected=0;
	private int bulletRate;
	private InsectBase insectWith;
	private InsectBase another;
	
	public static void CreateLineNode(int nRate, InsectBase cInsectWith)
	{
		// Counts this node toward the cap of 6 that ConnectAnother checks; bLined stops this
		// insect from being picked again.
		tryingConnected++;
		cInsectWith.bPause=cInsectWith.bLined=true;
		
		GameObject clone = Instantiate(Resources.Load("Prefabs/lineHalo")) as GameObject;
		clone.GetComponent<LineHalo>().Init(nRate, cInsectWith);
	}
	
	public static void DestroyAll()
	{
		GameObject[] objs=GameObject.FindGameObjectsWithTag("LineLazer");
		foreach(GameObject i in objs)
		{
			i.SendMessage("Die");	
		}
		
		objs=GameObject.FindGameObjectsWithTag("LineHalo");
		foreach(GameObject i in objs)
		{
			i.SendMessage("Die2");	
		}
		tryingConnected=0;
	}
	
	public void Init(int nRate, InsectBase cInsectWith)
	{
		bulletRate=nRate;
		insectWith= cInsectWith;
		// The laser later starts from this position, so the y of 28 matches the y of the laser's
		// end point.
		transform.position=new Vector3(insectWith.transform.position.x,28f, insectWith.transform.position.z);
		transform.localScale = new Vector3(insectWith.scale*2, 1, insectWith.scale*2);
		Initialise(4,0.2f, 12, AnimObject.LOOPTYPE.OnceThenDie);
		StartAnim();
	}
	
	private bool ConnectAnother()
	{
		// Stops before scanning if the cap is already reached. After this, an insect is linked
		// only if it passes every filter below and its bet succeeds.
		if(tryingConnected == 6)
			return false;
		GameObject[] insectObjs =  GameObject.FindGameObjectsWithTag("Insect");
		foreach(GameObject i in insectObjs)
		{
			InsectBase iBase = i.GetComponent<InsectBase>();
			if( iBase.bLined )
				continue;
			
			if( iBase.bAttacked )
				continue;
			
			if(iBase.memberType != InsectBase.MEMBER_TYPE.NewSingle )
				continue;
			
			if(iBase.type != insectWith.type )
				continue;
			
			if(iBase.profession != insectWith.profession )
				continue;

			if( Mathf.Abs(iBase.transform.position.x)>=120f )
				continue;
			
			if( Mathf.Abs(iBase.transform.position.z)>=80f )
				continue;
			
			if(Main.main.goldManager.Bet(bulletRate, iBase,false))
			{
				iBase.bPause=iBase.bLined=true;
				another = iBase;
				return true;
			}
			else
			{
				tryingConnected++;
				if(tryingConnected == 6)
					return false;
			}
		}
		return false;
	}
	
	void InvokeDestroyAll()
	{
		DestroyAll();
	}
	
	protected override void Die ()
	{
		if(ConnectAnother())
		{
			GameObject clone = Instantiate(Resources.Load("Prefabs/lineLazer")) as GameObject;
			Vector3 tPos = new Vector3(another.transform.position.x,28f, another.transform.position.z);
			// The radius follows the halo's scale. Insect scale 10 gives halo scale 20, and
			// 20/62.5*16 = 5.12 units are cut from each end of the laser.
			clone.GetComponent<LineLazer>().Init(another, transform.position, tPos, insectWith.scale*2/62.5f*16, bulletRate);
		}
		else
		{
			GameObject.Find("insectsManager").SendMessage("InvokeDestroyLines");
			return;
		}
	}
	
	void Die2()
	{
		insectWith.Attacked(bulletRate);
		Destroy(gameObject);
	}
}
