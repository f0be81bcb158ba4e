/*
 * A floating coin number built from pooled glyph objects. Init lays out a leading glyph and the
 * digits; iTween then scales it up, Scale2 settles it, FadeOut makes it drift and the fade hides
 * it. Die returns the parent and every glyph to their pools.
 */
using UnityEngine;

public class RaisingNums : MonoBehaviour
{
	private int num;
	private int[] times = new int[5]{ 10000, 1000, 100, 10, 1 };
	
	private float offset;
	private bool bSmall;
	
	private Vector3 numsPos;
	private Texture2D[] numsTex;
	
	void AddOneNum(int nCurNum, int nLayer, bool bBig)
	{
		GameObject goNum = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.raisingNum);
		goNum.transform.parent = transform;
		
		goNum.transform.localScale = bBig ? new Vector3(21.0f, 1, 21.0f):new Vector3(16.0f, 1, 16.0f);
		goNum.transform.localPosition = new Vector3(offset, 46, bBig? 0:-4f);
		
		goNum.transform.renderer.material.color = Color.white;
		goNum.transform.renderer.material.mainTexture = numsTex[nCurNum];
		goNum.layer = nLayer;
		offset += bBig? 12.0f : 9.0f;
	}
	
	public void Init(Vector3 position, int nBase, int nRate, int nLayer, bool BSmall)
	{
		bSmall = BSmall;
		// Kept to five digits: base 250 at rate 500 gives 125000 % 100000 = 25000.
		num = (nRate > 0 ? nBase * nRate : nBase) % 100000;
		
		numsPos = new Vector3( Mathf.Clamp(position.x + 15 , -120 * GameInfo.aspect, 100 * GameInfo.aspect), 0, Mathf.Clamp(position.z,-80,80));
		
		if( Main.main.texturesManager != null )
		{
			if( nBase < 15)
				numsTex = Main.main.texturesManager.coinNums;
			else
				numsTex = Main.main.texturesManager.coinNums2;
		}
		
		
		transform.localScale = new Vector3(1, 1, 1);
		transform.position = numsPos;	
		offset = 0;
		// The glyph at index 10 goes first; digits then start at offset 11, and each big glyph
		// advances the offset by 12.
		AddOneNum(10, nLayer, true);
		offset = 11;
		for(int i = 0; i < 4; i++)
		{
			int curNum = num / times[i] ;
			// Skips only leading zeros: 1005 shows 1, 0, 0 and then the ones digit 5. The ones
			// digit always appears, so 0 shows as 0.
			if(curNum > 0)
				AddOneNum(curNum % 10, nLayer, true);
		}
		AddOneNum(num % 10, nLayer, true);	
		gameObject.layer = nLayer;
		
		// Bigger numbers grow up to 1.5: 60 gives 1 + 30/120 = 1.25, and 90 or more gives 1.5.
		float scale = bSmall ? 0.5f : Mathf.Clamp(1.0f + (num - 30) / 120.0f, 1.0f, 1.5f);
		iTween.ScaleTo(gameObject,iTween.Hash( "scale", new Vector3(scale * 1.2f, 1f, scale * 1.2f), "time", 0.2f, "oncomplete", "Scale2"));
	}
	
	void Scale2()
	{
		float scale = bSmall ? 0.5f :Mathf.Clamp(1.0f + (num - 30) / 120.0f, 1.0f, 1.5f);
		iTween.ScaleTo(gameObject,iTween.Hash( "scale", new Vector3(scale, 1f, scale), "time", 0.2f, "oncomplete", "FadeOut"));
		iTween.FadeTo( gameObject,iTween.Hash("alpha",0,"time",2.4f,"oncomplete","Die"));
	}
	void FadeOut()
	{
		iTween.MoveTo(gameObject, iTween.Hash( "position", new Vector3(numsPos.x, numsPos.y, numsPos.z + 10 ), "time", 2.0f ) );
	}
	
	void Die()
	{
		// Returns early when Main.main is null, since the pools live on it.
		if( Main.main == null)
			return;
		
		iTween.Stop( gameObject , true);
		
		// The children are gathered first because DetachChildren leaves childCount at zero.
		GameObject[] goChildren= new GameObject[transform.childCount];
		for(int i = 0; i < goChildren.Length; i++)
		{
			goChildren[i] = transform.GetChild (i).gameObject;
		}
		transform.DetachChildren();		
		
		Main.main.objectsStacks.PushStack( ObjectsStacks.STACKTYPE.raisingNums, gameObject);
		for(int i = 0; i < goChildren.Length; i++)
		{
			Main.main.objectsStacks.PushStack( ObjectsStacks.STACKTYPE.raisingNum, goChildren[i]);
		}		
	}
}
