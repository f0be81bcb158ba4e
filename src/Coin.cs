/*
 * A pooled coin whose parent object moves in one of three ways, chosen by type. Type 0 tweens to a
 * random spot near x=-80, z=-75. Type 1 slides toward -z, shrinks, and is collected near the gold
 * pile. Type 2 follows a locus path. Each mode ends in Die, which stops the invokes and pushes the
 * parent back onto the coin stack.
 */
using UnityEngine;

public class Coin : AnimObject {
	int type;
	float speed;
	Vector3[] path;
	float pathpercent; 
	int coinValue;
	
	public void Init(int nType,float fScale)
	{
		transform.Rotate(0,Random.Range(-180,180),0);
		Initialise(11,0.1f,0,AnimObject.LOOPTYPE.Loop);
		StartAnim();
		
		type = nType;
		switch(type)
		{
			case 0:
				transform.localScale = new Vector3(fScale,1,fScale);
				
				iTween.MoveTo(transform.parent.gameObject,iTween.Hash("position",new Vector3(-80+Random.Range(-20,20),0,-75),"time",1,"easetype",iTween.EaseType.linear,"oncomplete","Die","oncompletetarget",gameObject));
				// About one coin in five repeats a gold sound every 1.5 s.
				if(Random.value<0.2f)
				{
					InvokeRepeating("PlaySounds",Random.value,1.5f);
				}
				break;
			case 1:
				// Type 1 coins started through this overload carry no value.
				coinValue = 0;
				speed = 50;
				transform.localScale = new Vector3(4,1,4);
				iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(16,1,16),"time",0.5f));
				break;
		}
	}
	
	public void InitValue(float fScale,int nValue)
	{
		transform.Rotate(0,Random.Range(-180,180),0);
		Initialise(11,0.1f,0,AnimObject.LOOPTYPE.Loop);
		StartAnim();
		
		coinValue = nValue;
		
		type = 1;
		speed = 50;
		transform.localScale = new Vector3(4,1,4);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(fScale,1,fScale),"time",0.5f));
	}
	
	/// <summary>
	/// Update follows the stored path only when nType is 2.
	/// </summary>
	public void Init(int nType,float fScale,int nLocus)
	{
		transform.Rotate(0,Random.Range(-180,180),0);
		Initialise(11,0.1f,0,AnimObject.LOOPTYPE.Loop);
		StartAnim();
		
		type = nType;
		pathpercent = 0;
		path = Main.main.queueAndLocus.locuses[nLocus];
		transform.localScale = new Vector3(4,1,4);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(16,1,16),"time",0.5f));
	}
	
	void PlaySounds()
	{
		if (Main.main.soundManager != null)
		{
			Main.main.soundManager.PlayGoldSounds(0);
		}
	}

	// Update is called once per frame
	void Update () {
		if(Main.main == null)
		{
			return;
		}
		if (type == 0) 
		{
			return;
		}
		else if(type == 1)
		{
			Move();
			Diminish();
			CheckIfGetGold();
		}
		else if(type == 2)
		{
			// At 0.6 per second the path takes about 1.7 s; the coin then waits at the end until
			// 1.3, about 0.5 s more.
			pathpercent+=Time.deltaTime*0.6f;
			if(pathpercent<1)
			{
				iTween.PutOnPath(gameObject.transform.parent,path,pathpercent);
			}
			else if(pathpercent>1.3f)
			{
				Die();
			}
		}
	}
	
	void Move()
	{
		// Speed starts at 50 and gains 100 per second, so after 1 s the parent moves 150 units per
		// second.
		speed+=Time.deltaTime*100f;
		transform.parent.Translate(-Vector3.forward*Time.deltaTime*speed);
	}
	
	void Diminish()
	{
		if(transform.position.z < -70f)
		{
			// At z=-86 the scale is 12. From z=-102 on it would be 8 or less, so the last larger
			// scale is kept.
			float scale = 16 - ((-70 - transform.position.z)/4.0f);
			if(scale>8)
			{
				transform.localScale = new Vector3(scale,1,scale);
			}
		}
	}
	
	void CheckIfGetGold()
	{
		if(Main.main.goldPoilt == null)
		{
			return;
		}
		float poilt = Main.main.goldPoilt.position.x;
		// A coin is collected when its z is between -75 and -65 and its x is within 26 of the
		// pile's x.
		if(transform.position.z > -75 && transform.position.z < -65)
		{
			if(transform.position.x > (poilt-26) && transform.position.x < (poilt+26))
			{
				Main.main.goldManager.goldBoxGold+=coinValue;
				float dx = Random.Range(-15f,15f);
				float dz = Random.Range(-15f,15f);
				
				Main.main.gameUtils.MakeRaisingNums(new Vector3(transform.position.x+dx,28f,transform.position.z+dz),coinValue,0,0,true);
				
				if(Random.value<0.4f && Main.main.soundManager != null)
				{
					Main.main.soundManager.PlayGoldSounds(30);
				}
				Die ();
			}
		}
		else if(transform.position.z < -105)
		{
			Die();
		}
	}
	
	protected override void Die() {
		CancelInvoke("Anim");
		CancelInvoke("PlaySounds");
		Main.main.objectsStacks.PushStack(ObjectsStacks.STACKTYPE.coin,transform.parent.gameObject);
	}
}
