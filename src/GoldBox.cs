/*
 * Runs a gold-box bonus round. Start grows, fades in and shakes the box, moves it back to z=74,
 * and then InitGoldBox sizes the round from the doubled coinValue. With boxType 0 the box opens,
 * creates the gold pile, and after 2.3 s drops coins on a timer while wandering in x. With boxType
 * 1 it loops its animation and drops coins every 2 s and on each device tilt. Once bUpdate is set,
 * Update counts goldTime down and runs Over once at zero.
 */
using UnityEngine;
using System.Collections;

public class GoldBox : AnimObject {
	bool deviceState;
	float goldTime;
	public int boxType;
	bool firstTime;
	bool bUpdate;
	
	//Param
	public int coinValue; 
	int valuePerCoin;//一个coin值几个coin
	int droppedValue;//已落下的总值
	float repeatTime;//降落时间间隔
	
	// Use this for initialization
	IEnumerator Start () {
		goldTime = 0;
		bUpdate = false;
		firstTime = false;
		Initialise(16,0.2f,9,AnimObject.LOOPTYPE.Once);
		
		if(Main.main.texturesManager != null)
		{
			renderer.material.mainTexture = Main.main.texturesManager.multiTexs[texsArray][0];
		}
		// Coins add to goldBoxGold when the pile collects them, so the count starts each round at
		// 0.
		Main.main.goldManager.goldBoxGold = 0;
		transform.position = new Vector3(0,36,0);
		transform.localScale = Vector3.zero;
		yield return new WaitForSeconds(1);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(64,1,64),"time",1f));
		iTween.FadeTo(gameObject,1,1);
		yield return new WaitForSeconds(1);
		iTween.ShakeScale(gameObject,iTween.Hash("amount",new Vector3(1.5f,1,1.5f),"time",0.8f,"oncomplete","moveBox"));
		yield return new WaitForSeconds(1);
		StartCoroutine(InitGoldBox());
		yield return null;
	}
	
	void moveBox()
	{
		iTween.MoveTo(gameObject,new Vector3(0,36,74),0.5f);	
	}
	
	IEnumerator InitGoldBox()
	{
		coinValue = coinValue*2;
		//秒数
		if(coinValue >= 120 && coinValue < 1000)
		{
			goldTime = (coinValue+1640)/176f;
			valuePerCoin = (int)(coinValue/(goldTime*12));
			repeatTime = 0.34f;//时间空隙
		}
		else if(coinValue >= 1000 && coinValue < 5000)
		{
			goldTime = (coinValue+11000)/800f;
			valuePerCoin = (int)(coinValue/(goldTime*20));
			repeatTime = 0.2f;
		}
		else if(coinValue >= 5000)
		{
			goldTime = (coinValue+15000)/1000f;
			valuePerCoin = (int)(coinValue/(goldTime*20));
			repeatTime = 0.2f;
		}
		
		//Gold Box Init
		switch(boxType)
		{
			case 0:
				OpenBox();
				//生成儿子
				Main.main.createGoldPoilt();
				yield return new WaitForSeconds(2.3f);
				bUpdate = true;
				InvokeRepeating("FallCoins",0,repeatTime);
				
				int x = 0;
				float moveTime = 0;
				int absX, result;
				if(transform.position.x < 0)
				{
					absX =  (int)(Mathf.Abs(this.transform.position.x));
					// The random integer target x excludes its upper bound: from x=-30 the range
					// is -80 to 109, and from x=40 it is -110 to 69. Move time is 0.028 s per unit
					// of result. From -30 to -50 the result is 20, or 0.56 s. From -30 to any x of
					// 0 or more the result is 110+30 = 140, or 3.92 s.
					x = Random.Range((absX-110), 110);
					if(x<0)
					{
						result = Mathf.Abs(Mathf.Abs(x)-absX);
					}
					else
					{
						result = 110+absX;
					}
				}
				else
				{
					absX = (int)(transform.position.x);
					x = Random.Range(-110, 110-absX);
					if(x<0)
					{
						result = Mathf.Abs(x)+absX;
					}
					else
					{
						result = Mathf.Abs(x-absX);
					}
				}
				
				moveTime = (result)*0.028f;
				
				// LoopMove and LoopMove2 name each other as oncomplete, so the box keeps wandering
				// until Over calls iTween.Stop.
				iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(x, 36, 74),"time",moveTime,"easetype",iTween.EaseType.linear,"oncomplete", "LoopMove"));
				break;
			case 1:
				animTime = 0.2f;
				texsNum = 16;
				loopType = AnimObject.LOOPTYPE.PingPong;
				StartAnim();
				Main.main.createGoldPoilt();
				bUpdate = true;
				InvokeRepeating("FallCoins",0,2f);
				break;
		}
		yield return null;
	}
	
	// Update is called once per frame
	void Update () {
		if(Main.main == null)
		{
			return;
		}
		if(!bUpdate)
		{
			return;
		}
		UpdateGoldBox();
		
		if(goldTime > 0)
		{
			goldTime -= Time.deltaTime;	
		}
		else
		{
			if(!firstTime)
			{
				StartCoroutine(Over());
				firstTime = true;	
			}
		}
	}
	
	void UpdateGoldBox()
	{
		switch(boxType)
		{
			case 1:
				if(animTime < 0.2f)
				{
					animTime+=Time.deltaTime*0.08f;
				}
				
				// deviceState is the side the tilt must reach next. Starting from false, y must
				// fall below -0.2, then rise above 0.2, and so on, giving one drop per swing.
				if(deviceState == (Input.acceleration.y > 0))
				{
					if(Mathf.Abs(Input.acceleration.y) > 0.2f)
					{
						// A shake sets animTime to 0.04, and the lines above ease it back to 0.2
						// at 0.08 per second, which takes 2 s.
						animTime = 0.04f;
						deviceState = !deviceState;
						FallCoins();
						if(Main.main.soundManager != null)
						{
							Main.main.soundManager.PlayGoldSounds(0);
						}
					}
				}
				break;
		}
	}
	
	IEnumerator Over()
	{
		CancelInvoke("FallCoins");
		iTween.Stop(gameObject);
		CloseBox();
		yield return new WaitForSeconds(2);
		iTween.FadeTo(gameObject,0,1);
		Main.main.goldPoilt.GetComponent<GoldPoilt>().poiltType = 2;
		GameObject.Find("goldPoilt(Clone)").SendMessage("InvokeDie");
		// End runs 2.5 s later, after the 1 s fade, and removes the tips and the box.
		Invoke("End",2.5f);
		yield return null;
	}
	
	void End()
	{
		Main.main.goldBoxTips.GetComponent<GoldBoxTips>().Die();
		Die();
	}

	void OpenBox()
	{
		StartAnim();
	}
	
	void CloseBox()
	{
		StartAnimRev();
	}
	
	void LoopMove()
	{
		int x = 0;
		int absX, result;
		float moveTime = 0;
		if(transform.position.x < 0)
		{
			absX =  (int)(Mathf.Abs(this.transform.position.x));
			x = Random.Range((absX-110), 110);
			if(x<0)
			{
				result = Mathf.Abs(Mathf.Abs(x)-absX);
			}
			else
			{
				result = 110+absX;
			}
		}
		else
		{
			absX = (int)(transform.position.x);
			x = Random.Range(-110, 110-absX);
			if(x<0)
			{
				result = Mathf.Abs(x)+absX;
			}
			else
			{
				result = Mathf.Abs(x-absX);
			}
		}
		moveTime = (result)*0.028f; 
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(x, 36, 74),"time",moveTime,"easetype",iTween.EaseType.linear,"oncomplete", "LoopMove2"));
	}
	
	void LoopMove2()
	{
		int x = 0;
		int absX, result;
		float moveTime = 0;
		if(transform.position.x < 0)
		{
			absX =  (int)(Mathf.Abs(this.transform.position.x));
			x = Random.Range((absX-110), 110);
			if(x<0)
			{
				result = Mathf.Abs(Mathf.Abs(x)-absX);
			}
			else
			{
				result = 110+absX;
			}
		}
		else
		{
			absX = (int)(transform.position.x);
			x = Random.Range(-110, 110-absX);
			if(x<0)
			{
				result = Mathf.Abs(x)+absX;
			}
			else
			{
				result = Mathf.Abs(x-absX);
			}
		}
		
		moveTime = (result)*0.028f;
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(x, 36, 74),"time",moveTime,"easetype",iTween.EaseType.linear,"oncomplete", "LoopMove"));
	}
	
	void FallCoins()
	{
		if(texsNO < 4)///无动画直接跳过不耗资源
		{
			return;
		}
		// Each call takes four coins from the pool and places them within 20 in x and 10 in z of
		// the box. They start as valued sliding coins that the pile can collect.
		for(int i=0;i<4;i++)
		{
			GameObject goldCoin = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.coin);
			goldCoin.transform.position = new Vector3(transform.position.x+Random.Range(-20,20),0,transform.position.z+Random.Range(-10,10)); 
			goldCoin.transform.GetChild(0).GetComponent<Coin>().InitValue(16,valuePerCoin);
			// droppedValue keeps the total value dropped so far.
			droppedValue+=valuePerCoin;	
		}
	}
	
	protected override void Die() {
		CancelInvoke("Anim");
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
	}
}
