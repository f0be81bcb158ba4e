/*
 * Runs a 60-second countdown while the player's gold is below 200, spinning a dial and showing the
 * seconds as two digit textures. At zero it resets and makes 20 coins at the dial, except in
 * SmallGame, where it restarts at 10 s instead. Once gold reaches 200, a running countdown is
 * reset.
 */
using UnityEngine;

public class Clock : MonoBehaviour {
	
	bool bFirst;
	float clockTime;
	Material timeShow0;
	Material timeShow1;
	Transform rotateShow;
	
	// Use this for initialization
	void Start () {
		rotateShow = this.transform.Find("rotateShow").transform;
		timeShow0 = this.transform.Find("timeShow0").renderer.material;
		timeShow1 = this.transform.Find("timeShow1").renderer.material;
		
		bFirst = true;
		
		SetClockTex(60);
	}
	
	// Update is called once per frame
	void Update () {
		if (Main.main == null)
		{
			return;
		}
		if (GameInfo.memberInfo.gold < 200)
		{
			rotateShow.Rotate(new Vector3(0,Time.deltaTime*100f,0));
			
			if(bFirst)
			{
				bFirst = false;
				clockTime = 60;
			}
			
			if (clockTime > 0)
			{
				clockTime -= Time.deltaTime;
				// The cast truncates, so 59.7 s shows a 5 and a 9.
				SetClockTex((int)clockTime);
			}
			else if(Main.main.gameState!=Main.STATE.SmallGame)
			{
				ResetAll();
				Main.main.gameUtils.MakeCoins(rotateShow.position,20,0,0);
			}
			else
			{
				clockTime = 10;
			}
		}
		else if(clockTime > 0)
		{
			ResetAll();
		}
	}
	
	void ResetAll()
	{
		clockTime = 0;
		bFirst = true;
		SetClockTex(60);
		rotateShow.rotation = Quaternion.identity;
	}
	
	void SetClockTex(int nTime)
	{
		if (Main.main.texturesManager != null)
		{
			timeShow1.mainTexture = Main.main.texturesManager.timeNums[nTime/10];
			timeShow0.mainTexture = Main.main.texturesManager.timeNums[nTime%10];
		}
	}
}
