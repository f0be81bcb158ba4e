/*
 * Shows the player's gold on eight digit materials, with GoldNum i holding the digit for 10 to the
 * i. Each texture offset eases toward digit/10.
 */
using UnityEngine;

public class CoinScroller : MonoBehaviour {
	
	Material[] numsMat = new Material[8];
	int[] times = {1,10,100,1000,10000,100000,1000000,10000000};
	
	// Use this for initialization
	void Start () {
		for (int i = 0; i < 8; i++)
		{
			numsMat[i] = transform.Find("GoldNum"+i).renderer.material;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Main.main == null)
		{
			return;
		}
		for (int i = 0; i < 8; i++)
		{
			float orig = numsMat[i].mainTextureOffset.y;
			float final = (GameInfo.memberInfo.gold/times[i]%10)/10.0f;
			if (orig != final)
			{
				// A wrap from 9 to 0 or from 0 to 9 jumps straight to the target instead of
				// rolling back through every digit.
				if ((0.30f>orig && final==0.9f) || (0.87f<orig && final==0))
				{
					numsMat[i].mainTextureOffset = new Vector2(0,final);
				}
				else
				{
					// Higher places ease faster, from speed 4 for the units up to 32 for the top
					// digit.
					numsMat[i].mainTextureOffset = iTween.Vector2Update(numsMat[i].mainTextureOffset,new Vector2(0,final), 4*i+4);
				}
			}
		}
	}
}
