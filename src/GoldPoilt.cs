/*
 * Drives a bonus-round sprite. While poiltType is 0, Update moves it sideways each frame. On
 * Android and iPhone the player steers it by tilting the device; elsewhere the arrow keys steer
 * it. Its x is clamped to ±120 scaled by GameInfo.aspect, and it is pinned at y 36, z -77. Once a
 * second it shows a frame chosen from the gold-box gold. Die adds that gold to income. If any gold
 * was won it opens the reward panel; otherwise it returns the game to Fight and resumes the
 * insects.
 */
using UnityEngine;

public class GoldPoilt : AnimObject {
	private bool bDevice;
	private float speed;
	public int poiltType;
	private bool isLeft;

	void Start () {
		Instantiate(Resources.Load("Prefabs/goldPoiltTips"));
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			bDevice = true;
			isLeft = true;
		}
		iTween.FadeTo(gameObject,1,1);
		Initialise(13,0,10,LOOPTYPE.Once);
		InvokeRepeating("ChangeGold",0,1);
	}

	void Update () {
		if (Main.main == null) return;
		if (poiltType>0) return;
		if (bDevice) GravityControl();
		else EmulateByKey();
		transform.Translate(Vector3.right*Time.deltaTime*speed);
		transform.position = new Vector3(Mathf.Clamp(transform.position.x,-120*GameInfo.aspect,120*GameInfo.aspect),36,-77);
	}	
	private void EmulateByKey () {
		if (Input.GetKey(KeyCode.LeftArrow)) speed = -50;
		else if (Input.GetKey(KeyCode.RightArrow)) speed = 50;
	}
	private void GravityControl(){
		if (Input.acceleration.x<-0.1f) isLeft = true;
		else if (Input.acceleration.x>0.1f) isLeft = false;
		// Tilt on x beyond ±0.1 latches isLeft. Tilt on y beyond ±0.05 then moves the sprite at
		// 100 units per second, with the sign flipped by isLeft. Inside the dead zone the speed is
		// zero.
		if (Input.acceleration.y>0.05f) speed = isLeft?-100:100;
		else if (Input.acceleration.y<-0.05f) speed = isLeft?100:-100;
		else speed = 0;
	}
	private void ChangeGold () {
		// Integer division gives one frame per 5 gold, so 23 gold selects frame 4. A frame number
		// at or past texsNum leaves the current texture unchanged.
		texsNO = Main.main.goldManager.goldBoxGold/5;	
		if (texsNO<texsNum && Main.main.texturesManager!=null)
			renderer.material.mainTexture = Main.main.texturesManager.multiTexs[texsArray][texsNO];	
	}
	private void InvokeDie () {
		Die();
	}

	protected override void Die () {
		CancelInvoke("Anim");
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
		if (Main.main.goldManager.goldBoxGold>0){
			GameObject.Find("smallGames").camera.depth = 0;
			GameObject.Find("smallGames").transform.Find("TabPanelManager").SendMessage("OpenJiangliPanel",Main.main.goldManager.goldBoxGold);
		}
		else {
			if (Main.main.soundManager!=null) Main.main.soundManager.PlayLittleGameOver();
			Main.main.gameState = Main.STATE.Fight;
			foreach ( GameObject one in GameObject.FindGameObjectsWithTag("Insect") ) one.GetComponent<SingleInsect>().ResumeItween();
			if (Main.main.soundManager!=null) Main.main.soundManager.SwitchBattleBG();
		}
		if (Main.main.soundManager!=null) Main.main.soundManager.PlayGoldSounds(0);
		Main.main.goldManager.income += Main.main.goldManager.goldBoxGold;
	}
}
