/*
 * Runs the tutorial as numbered steps kept in Main.main.helpState, which starts at -1. GoDown
 * shows the step's text and slides this panel to z 0. AfterGoDown then advances the step and sets
 * helpStateCount. NextStep slides the panel up, and AfterGoUp shows the tips panel, halo and hand
 * for the current step. CompleteOne spawns the next insects and schedules GoDown again. Reaching
 * step 5 calls DestroyAll, which clears the insects, restores the honor panel and the starting
 * gold, and builds the real level.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour {
	public bool bDeadTime;
	/// <summary>
	/// Gold earned during the tutorial is thrown away, because DestroyAll writes this starting
	/// value back.
	/// </summary>
	private int initialGold;
	private GameObject honorPlane;
	private GameObject[] helpText;
	void Start () {
		initialGold = GameInfo.memberInfo.gold;
		if (Main.main.texturesManager!=null)
			Main.main.texturesManager.InitInsectsTexs(new int[]{4,1,0,0,0,1,3,0,0,1,0,1});
		Main.main.insectsManager.InitQueue(4,0,Random.Range(61,63),4,0,5,20,20000);
		honorPlane = GameObject.Find("honorPanel");
		if (honorPlane) honorPlane.SetActiveRecursively(false);
		helpText = new GameObject[6];
		// Expects six children named helpText0 to helpText5. If one is missing, Find returns null
		// and this line throws.
		for(int i=0;i<6;i++) helpText[i] = transform.Find("helpText"+i).gameObject;
		Main.main.helpState = -1;
		GoDown();
	}
	private void DestroyAll(){
		Main.main.helpState = -1;
		Main.main.helpStateCount = 0;
		Main.main.insectsManager.AccelerateClearAll();
		Main.main.insectsManager.AccelerateClearQueue();
		DestroyHaloAndHand();
		Destroy(gameObject);
		if (honorPlane) honorPlane.SetActiveRecursively(true);
		GameInfo.memberInfo.gold = initialGold;
		Main.main.CreateLevelGameOjbects();
	}
	private void CompleteOne(){
		if (Main.main.helpState==3) Main.main.insectsManager.InitInsect(3,2,58,-0.5f,false);
		else Main.main.insectsManager.InitQueue(4,0,Random.Range(61,63),4,0,5,20,20000);
		
		if (Main.main.helpState==1||Main.main.helpState==2) Invoke("GoDown",3);
		else Invoke("GoDown",2);
		// bDeadTime stays true from here until AfterGoDown, covering both the wait and the panel's
		// descent.
		bDeadTime = true;
	}
	private void GoDown () {
		SetHelpText();
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0,0,0),"time",0.5f,"oncomplete","AfterGoDown"));
	}
	private void AfterGoDown(){
		DestroyHaloAndHand();
		Main.main.helpState ++;
		// Steps 0 and 4 expect two more actions and the other steps three. For example, going from
		// -1 to 0 sets the count to 2.
		Main.main.helpStateCount = 3;
		switch (Main.main.helpState){
			case 0:Main.main.helpStateCount=2;break;
			case 4:Main.main.helpStateCount=2;break;
		}
		bDeadTime = false;
	}
	private void NextStep () {
		// Both this method and GoUp ignore calls while the panel is away from z 0, so repeated
		// calls during a tween do nothing.
		if (transform.position.z!=0) return;
		Main.main.helpStateCount --;
		GoUp();
	}
	private void GoUp(){
		if (transform.position.z!=0) return;
		// Before step 5 the panel slides up out of view. At step 5 it shrinks to nothing as it
		// moves, and AfterGoUp then ends the tutorial.
		if (Main.main.helpState<5) iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0,0,160),"time",0.5f,"oncomplete","AfterGoUp"));
		else{
			iTween.ScaleTo(gameObject,Vector3.zero,0.5f);
			iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0,28,90),"time",0.5f,"oncomplete","AfterGoUp"));
		}
	}
	private void AfterGoUp(){
		switch (Main.main.helpState){
			case 1:
				GameObject gold = (GameObject)Instantiate(Resources.Load("Prefabs/helpTipsPanel"));
				gold.transform.position = new Vector3(98.7f*GameInfo.aspect,48,0);
				iTween.FadeTo(gold,1,0);
				Main.main.spiders[0].SendMessage("ShowHelpCostChange",false);
				CreateHaloAndHand(GameObject.Find("weaponPlus").transform.position);
				break;
			case 2:
				GameObject die = (GameObject)Instantiate(Resources.Load("Prefabs/helpTipsPanel"));
				die.transform.position = new Vector3(98.7f*GameInfo.aspect,48,0);
				iTween.FadeTo(die,1,0);
				Main.main.spiders[0].SendMessage("ShowHelpCostChange",false);
				CreateHaloAndHand(GameObject.Find("weaponPlus").transform.position);
				break;
			case 3:
				CreateHaloAndHand(Main.main.spiders[0].position);
				break;
			case 5:DestroyAll();break;
		}
	}
	private void SetHelpText () {
		for(int i=0;i<6;i++) helpText[i].SetActiveRecursively(false);
		// State -1 shows helpText0 and state 4 shows helpText5. This only works because
		// SetHelpText runs before AfterGoDown increments the state.
		helpText[Main.main.helpState+1].SetActiveRecursively(true);
		// Removes the tips panel that AfterGoUp created during steps 1 and 2, since helpState
		// still holds that step here.
		if (Main.main.helpState==1||Main.main.helpState==2) Destroy(GameObject.Find("helpTipsPanel(Clone)"));
	}
	private void CreateHaloAndHand(Vector3 vPos){
		GameObject halo = (GameObject)Instantiate(Resources.Load("Prefabs/helpHalo"));
		GameObject hand = (GameObject)Instantiate(Resources.Load("Prefabs/helpHand"));
		halo.transform.position = vPos;
		hand.transform.position = vPos + new Vector3(0,0,-15);
	}
	private void DestroyHaloAndHand () {
		// Looks up the clones by Unity's default "(Clone)" instance name, so only the first halo
		// and hand found are removed.
		GameObject halo = GameObject.Find("helpHalo(Clone)");
		GameObject hand = GameObject.Find("helpHand(Clone)");
		if (halo) Destroy(halo);
		if (hand) Destroy(hand);
	}
}
