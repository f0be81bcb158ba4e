/*
 * Runs the opening of the gold-box bonus round. Awake places the object high above the field at z
 * 150 and gives its child the gold-world texture. Start then switches the game into the small-game
 * state, pauses every insect and drops the object along a two-point path to z 0; landing triggers
 * toShake. Two seconds in, the object fades out while the black cover fades in with the gold
 * background. One second later four coins fall, and one second after that Main creates the gold
 * box. Die later fades the cover out and removes everything 2.5 seconds on.
 */
using UnityEngine;
using System.Collections;
public class GoldBoxTips : MonoBehaviour {
	GameObject[] insects;
	private void Awake(){
		transform.position = new Vector3(0,35,150);
		transform.localScale = new Vector3(0.5f,1,0.5f);
		transform.GetChild(0).renderer.material.mainTexture = (Texture2D)Resources.Load("GoldWorld/jbp");
	}
	private IEnumerator Start () {
		Main.main.gameState = Main.STATE.SmallGame;
		foreach (GameObject one in GameObject.FindGameObjectsWithTag("Insect")){
			one.GetComponent<SingleInsect>().PauseItween();
		}
		Vector3[] path = new Vector3[2];
		path[0] = new Vector3(0,35,150);
		path[1] = new Vector3(0,35,0);
		// iTween calls toShake by name when the half-second drop ends. Renaming that method would
		// silently lose the landing shake and its sounds.
		iTween.MoveTo(gameObject,iTween.Hash("position",path[0],"path",path,"easetype",iTween.EaseType.easeInCubic,"time",0.5f,"oncomplete","toShake"));
		yield return new WaitForSeconds(2);
		fadeDown();
		changeBgUp();
		yield return new WaitForSeconds(1);
		fallCoins();
		yield return new WaitForSeconds(1);
		Main.main.CreateGoldBox();
		yield return null;
	}
	private void fallCoins(){
		for(int i=0;i<4;i++){
			GameObject theCoin = Main.main.objectsStacks.PopStack( ObjectsStacks.STACKTYPE.coin );
			// Each coin comes from the pooled coin stack and lands at a random whole x from -140
			// to 139 (the integer Random.Range excludes its maximum), at z 100.
			theCoin.transform.position = new Vector3(Random.Range(-140,140),0,100);
			theCoin.transform.GetChild(0).GetComponent<Coin>().Init(2,16,23+i);
		}
	}
	private void toShake(){
		iTween.ShakePosition(gameObject,new Vector3(1.1f,1,1.1f),1);
		if (Main.main.soundManager!=null) Main.main.soundManager.PlayBomb();
		iTween.ShakePosition(Camera.mainCamera.gameObject,iTween.Hash("amount",new Vector3(2,1,2),"time",1,"easetype",iTween.EaseType.easeInOutCubic));
		if (Main.main.soundManager!=null) Main.main.soundManager.SwitchMuchCoinBG();
	}
	private void fadeDown(){
		iTween.FadeTo(gameObject,0,1);
	}
	public void Die(){
		changeBgDown();
		// The 2.5 second delay lets the 1.5 second cover fade finish before invokeDie deactivates
		// the cover.
		Invoke("invokeDie",2.5f);
	}
	private void invokeDie(){
		Destroy(gameObject);
		Resources.UnloadUnusedAssets();
		MainGUI.blackCover.active = false;
	}
	private void changeBgUp () {
		MainGUI.blackCover.active = true;
		MainGUI.blackCover.transform.position = new Vector3(0,32,0);
		MainGUI.blackCover.renderer.material.mainTexture = (Texture2D)Resources.Load("GoldWorld/BG");
		iTween.FadeTo (MainGUI.blackCover,1,1.5f);
	}
	private void changeBgDown () {
		iTween.FadeTo (MainGUI.blackCover,0,1.5f);
	}
	private void changeBgMusic(){
		if (Main.main.soundManager!=null) Main.main.soundManager.SwitchBattleBG();
	}
}
