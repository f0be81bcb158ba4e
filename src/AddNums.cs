/*
 * Shows a rate and a base, each up to three digits, on one of two alternating panels and
 * cross-fades between them. Init stores the newest pair in slot 2 of bases and rates. When no
 * transition is running, ComeNewNum flips whichNum, copies slot 2 into that panel's slot, draws
 * the digits, and tweens the panel in while the other panel fades and slides away. bLock blocks
 * new transitions until MoveEnd runs 1.2 s later. MoveEnd starts one more transition if new values
 * arrived meanwhile, so only the latest pair is shown.
 */
using UnityEngine;

public class AddNums : MonoBehaviour
{
	Transform[][] nums1Render;
	Transform[][] nums2Render;
	GameObject[] goldNums;
	bool			bLock;
	int whichNum;
	int[] bases;
	int[] rates;
	
	void Awake()
	{
		//全局对象
		goldNums = new GameObject[2];
		goldNums[0] = this.transform.Find("addNums0").gameObject;
		goldNums[1] = this.transform.Find("addNums1").gameObject;
		
		//全局渲染
		nums1Render = new Transform[2][];
		nums2Render = new Transform[2][];
		
		for (int i = 0; i < 2; i++)
		{
			nums1Render[i] = new Transform[3];
			nums2Render[i] = new Transform[3];
			
			nums1Render[i][0] = goldNums[i].transform.Find("GoldNum2");
			nums1Render[i][1] = goldNums[i].transform.Find("GoldNum1");
			nums1Render[i][2] = goldNums[i].transform.Find("GoldNum0");
			
			nums2Render[i][0] = goldNums[i].transform.Find("GoldNum6");
			nums2Render[i][1] = goldNums[i].transform.Find("GoldNum5");
			nums2Render[i][2] = goldNums[i].transform.Find("GoldNum4");
		}
		
		bases = new int[3];
		rates = new int[3];
	}
	
	public void Init(int nBase,int nRate)
	{
		bases[2] = nBase;
		rates[2] = nRate;
		if(bLock)
		{
			return;
		}
		else
		{
			ComeNewNum();
		}
	}
	
	void MoveEnd()
	{
		bLock = false;
		// The panel that just faded out goes back to z=0, which is where the next incoming panel
		// tweens from on its way to z=-14.5.
		goldNums[(whichNum+1)%2].transform.position = new Vector3(GameInfo.aspect*175.5f,0,0);
		if(bases[whichNum]!=bases[2]||rates[whichNum]!=rates[2])
		{
			ComeNewNum();
		}
	}
	
	void HideAllNums(Transform[] raRender)
	{
		foreach(Transform tmpRender in raRender)
		{
			tmpRender.transform.localPosition = new Vector3(tmpRender.transform.localPosition.x,1000,tmpRender.transform.localPosition.z);
		}
	}
	
	void ComeNewNum()
	{
		bLock = true;
		whichNum = (whichNum+1)%2;
		bases[whichNum] = bases[2];
		rates[whichNum] = rates[2];
		HideAllNums(nums1Render[whichNum]);
		HideAllNums(nums2Render[whichNum]);
		Vector3 pos = goldNums[whichNum].transform.Find("GoldNum3").localPosition;
		goldNums[whichNum].transform.Find("GoldNum3").localPosition = new Vector3(pos.x,30,pos.z);
		ShowOneNum(nums1Render[whichNum],rates[2],true);
		ShowOneNum(nums2Render[whichNum],bases[2],false);
		iTween.FadeTo(goldNums[whichNum],1,1);
		iTween.MoveTo(goldNums[whichNum],new Vector3(GameInfo.aspect*175.5f,0,-14.5f),1);
		iTween.FadeTo(goldNums[(whichNum+1)%2],0,1);
		iTween.MoveTo(goldNums[(whichNum+1)%2],new Vector3(GameInfo.aspect*175.5f,0,-28),1);
		
		Invoke("MoveEnd",1.2f);
	}
	
	/// <summary>
	/// Only the last three digits are drawn, so 1345 shows 3, 4, 5. With BRight the digits pack
	/// from slot 0, so 45 fills slots 0 and 1. Without it each place has a fixed slot (hundreds 0,
	/// tens 1, units 2), so 45 fills slots 1 and 2. Unfilled slots stay hidden at y=1000 from
	/// HideAllNums.
	/// </summary>
	void ShowOneNum(Transform[] raRender,int nNum,bool BRight)
	{
		int nUsed = 0;
		if(nNum>99)
		{
			ShowOneBit(raRender[nUsed],nNum/100%10);
			if(BRight)
			{
				nUsed++;
			}
		}
		if (!BRight)
		{
			nUsed++;
		}
		if(nNum>9)
		{
			ShowOneBit(raRender[nUsed],nNum/10%10);
			if(BRight)
			{
				nUsed++;
			}
		}
		if (!BRight)
		{
			nUsed++;
		}
		ShowOneBit(raRender[nUsed],nNum%10);
	}
	
	void ShowOneBit(Transform rRender,int nNum)
	{
		rRender.transform.localPosition = new Vector3(rRender.transform.localPosition.x,30,rRender.transform.localPosition.z);
		// An offset of digit/10 selects that digit's tenth of the texture, so 7 gives 0.7.
		rRender.renderer.material.mainTextureOffset = new Vector2(0,nNum/10.0f);
	}
	
}
