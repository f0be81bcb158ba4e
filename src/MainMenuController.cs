/*
 * Drives the main menu. Start restores setup settings, then opens the scene-select panel when
 * memberInfo.toScene is above zero, or the header menu otherwise. The other methods are called by
 * UI buttons and swap panels through the three UIPanelManagers. InitSceneSelectPanel sets
 * buySceneIndex to the unlocked-scene count, and scrolling, the buy panel and BuyScene all read
 * it.
 */
using UnityEngine;
using System.Collections;

public class MainMenuController : MonoBehaviour {
	public SetupPlaneController setupPlaneController;
	public UIPanelManager mainTabManager;
	
	public UIPanelManager layer1PanelManager;
	public UIPanelManager layer2PanelManager;
	
	public WeaponController weaponController;

	public UIScrollList sceneScrollList;
	
	public Material XXLMaterial;
	public Material XXXL2Material;
	
	public HomePlaneController homePlaneController;
	
	public GameObject bg2;
	public UIButton[] effectBtns;

	private int buySceneIndex;
	public Transform scene1;
	public Transform btn;
	public ImagerSelector dianSelector;

	public NumberPulleyControl buySceneNeedGold;
	public NumberPulleyControl buySceneBeishu;
	public ImagerSelector buyCardInfoSelector;

	public UIButton back;

	public SpriteText curMoney;
	public UIPanelTab achtab;
	public UIPanelTab rantab;
	public UIPanelTab tujiantab;

	public Transform coverbg;
	public TexturePlay tubiao;
	void Awake(){
		transform.localScale = new Vector3(GameInfo.aspect,1,1);
	}
	
	void Start(){
		if(GameInfo.memberInfo != null){
			setupPlaneController.InitSetupSetting();
			if(GameInfo.memberInfo.toScene > 0){
				BringInSceneSelectPanel();
			}else{
				InitMainMenu();
			}
		}else{
			InitMainMenu();
		}
		// Every effect button not tagged Star loses its BoxCollider; Star buttons keep theirs.
		foreach(UIButton effectBtn in effectBtns){
			if(effectBtn.tag != "Star"){
				effectBtn.GetComponent<BoxCollider>().enabled = false;
			}
		}
	}
	
	void OnApplicationPause(){
		StartCoroutine(effectBtnsShow());
	}
	
	void InitMainMenu(){
		foreach(UIButton effectBtn in effectBtns){
			// Star buttons start at y -265 here, compared with -190 when BringInHeaderPanel skips
			// this method.
			if(effectBtn.tag == "Star"){
				effectBtn.transform.position = new Vector3(effectBtn.transform.position.x,-265,0);
			}
			effectBtn.controlIsEnabled = false;
			effectBtn.controlIsEnabled = true;
		}
		iTween.Stop(bg2);
		// iTween.Stop above ends any tween still running on bg2 before it is placed at y 430 and
		// sprung down to y 0 after a 0.5 s delay.
		bg2.SetActiveRecursively(true);
		bg2.transform.position = new Vector3(14,430,1);
		iTween.MoveTo(bg2, iTween.Hash("position", new Vector3(14,0,1),"delay", 0.5f, "time", 0.5f, "easetype", iTween.EaseType.spring));	
	}
	
	IEnumerator effectBtnsShow(){
		yield return false;
		
		foreach(UIButton effectBtn in effectBtns){
			if(effectBtn.tag != "Star"){
				effectBtn.controlIsEnabled = false;
				effectBtn.controlIsEnabled = true;
			}
		}
	}
	
	/// <summary>
	/// max and min swap both shared materials between the full textures and the 512 variants, then
	/// unload assets no longer referenced.
	/// </summary>
	void max(){	
		XXLMaterial.mainTexture = (Texture2D)Resources.Load("UITextures/XXLMaterial");
		XXXL2Material.mainTexture = (Texture2D)Resources.Load("UITextures/XXXL2Material");
		Resources.UnloadUnusedAssets();
	}
	
	void min(){	
		XXLMaterial.mainTexture = (Texture2D)Resources.Load("UITextures/XXLMaterial512");
		XXXL2Material.mainTexture = (Texture2D)Resources.Load("UITextures/XXXL2Material512");
		Resources.UnloadUnusedAssets();
	}
	
	void BringInSceneSelectPanel(){
		mainTabManager.BringIn ("SceneSelectPanel");
		StartCoroutine (InitSceneSelectPanel());
	}
	
	IEnumerator InitSceneSelectPanel(){
		yield return false;
		
		if ( GameInfo.memberInfo != null )
		{
			sceneScrollList.OnEnable ();
			int unlockScenesCount = GameInfo.memberInfo.ReturnUnlockScenesCount();
			// The first locked scene is expected at index unlockScenesCount. With 2 scenes owned,
			// buySceneIndex is 2 and item 2 becomes the buy button.
			buySceneIndex = unlockScenesCount;
			for(int i=0;i<GameInfo.memberInfo.scenes.Count;i++){
				if(GameInfo.memberInfo.scenes[i].have){
					// Owned item i calls SelectScene(i+1) by name, so item 0 calls SelectScene1,
					// which loads index 0.
					sceneScrollList.GetItem(i).transform.FindChild ("btn").GetComponent<UIButton>().methodToInvoke = "SelectScene"+(i+1);	
					sceneScrollList.GetItem(i).transform.FindChild ("btn").GetComponent<UIButton>().scriptWithMethodToInvoke = this;
					sceneScrollList.GetItem(i).transform.FindChild ("sceneinfo").localScale = new Vector3(1,1,1);
					sceneScrollList.GetItem(i).transform.FindChild ("lock").localScale = new Vector3(0,0,0);
				}else{
					// Only the first locked scene gets the buy action; later locked items keep
					// whatever button target they already had.
					if ( i == unlockScenesCount )
					{
						sceneScrollList.GetItem(i).transform.FindChild ("btn").GetComponent<UIButton>().methodToInvoke = "BringInBuyCardPanel";	
						sceneScrollList.GetItem(i).transform.FindChild ("btn").GetComponent<UIButton>().scriptWithMethodToInvoke = this;
					}
					sceneScrollList.GetItem(i).transform.FindChild ("sceneinfo").localScale = new Vector3(0,0,0);
					sceneScrollList.GetItem(i).transform.FindChild ("lock").localScale = new Vector3(1,1,1);
				}
			}
			btn.localPosition = new Vector3(0,-34,0);
			scene1.localPosition = new Vector3(0,0,0);
			sceneScrollList.ScrollToItem(GameInfo.memberInfo.selectScene,0);
			sceneScrollList.ScrollIndex = GameInfo.memberInfo.selectScene;
			dianSelector.ImagerSelect(GameInfo.memberInfo.selectScene);
		}
	}
	
	/// <summary>
	/// Any scroll past the first locked scene eases back to buySceneIndex over 2 seconds.
	/// </summary>
	void CheckScroll(){
		dianSelector.ImagerSelect(sceneScrollList.ScrollIndex);
		if ( sceneScrollList.ScrollIndex > buySceneIndex )
		{
			sceneScrollList.ScrollToItem( buySceneIndex, 2.0f );
		}
	}
	
	void SelectScene1()
	{
		LoadGameScene(0);
	}
	
	void SelectScene2()
	{
		LoadGameScene(1);
	}
	
	void SelectScene3()
	{
		LoadGameScene(2);
	}
	
	void SelectScene4()
	{
		LoadGameScene(3);
	}
	
	void SelectScene5()
	{
		LoadGameScene(4);
	}
	
	void LoadGameScene( int index )
	{
		GameInfo.memberInfo.selectScene = index;
		// LoadSceneController treats toScene 3 as the route to level 3. Both fields are set even
		// when the buy panel opens instead.
		GameInfo.memberInfo.toScene = 3;
		if ( GameInfo.memberInfo.scenes[index].have )
		{
			Application.LoadLevel (1);
		}
		else
		{
			BringInBuyCardPanel();
		}
	}
	
	void BuyScene()
	{
		if ( GameInfo.memberInfo != null )
		{
			// Gold is deducted only when it covers the price: gold 500 and price 300 leave 200,
			// and the game then starts at once.
			if ( GameInfo.memberInfo.gold >= GameInfo.memberInfo.scenes[buySceneIndex].price )
			{
				GameInfo.memberInfo.gold -= GameInfo.memberInfo.scenes[buySceneIndex].price;
				GameInfo.memberInfo.scenes[buySceneIndex].have = true;

				LoadGameScene(buySceneIndex);
			}
			else
			{
				layer2PanelManager.BringIn("UnBuyPanel");
			}
		}
	}
	
	void BringInBuyCardPanel()
	{
		layer1PanelManager.BringIn ("BuyScenePanel");
		if ( GameInfo.memberInfo != null )
		{
			// buySceneIndex is set by InitSceneSelectPanel; before that it is 0, so the panel
			// would describe scene 0.
			buySceneBeishu.InitNumbers (GameInfo.memberInfo.scenes[buySceneIndex].spiderMaxMultiple);
			buySceneNeedGold.InitNumbers (GameInfo.memberInfo.scenes[buySceneIndex].price);
			buyCardInfoSelector.ImagerSelect(buySceneIndex);
		}
	}
	
	void CloseBuyCardPanel()
	{
		layer1PanelManager.Dismiss ();
	}
	
	void CloseUnBuyPanel()
	{
		layer2PanelManager.Dismiss ();
	}
	
	void BringInHeaderPanel()
	{
		mainTabManager.BringIn ("HeaderPanel");		
		layer1PanelManager.Dismiss ();
		if( GameInfo.memberInfo != null){
			// Returning from another scene clears toScene and replays the full intro; otherwise
			// bg2 is just reshown and the Star buttons are set to y -190.
			if(GameInfo.memberInfo.toScene > 0){
				GameInfo.memberInfo.toScene = 0;
				InitMainMenu();
			}else{
				bg2.SetActiveRecursively(true);
				StartCoroutine(effectBtnsShow());
				for(int i=0;i<effectBtns.Length;i++){
					if(effectBtns[i].tag == "Star"){
						effectBtns[i].transform.position = new Vector3(effectBtns[i].transform.position.x,-190,0);
					}
				}
			}
		}
	}
	
	void BuyWeaponBack()
	{
		layer1PanelManager.BringIn ("WeaponPanel");
		weaponController.UpdateCurWeapon ();
		back.methodToInvoke = "BringInHeaderPanel";
	}
	
	void BringInStrengthenPanel()
	{
		layer1PanelManager.BringIn ("WeaponPanel");
		mainTabManager.BringIn ("StrengthenPanel");
		// memberInfo must not be null here.
		curMoney.Text = GameInfo.memberInfo.gold.ToString();
	}
	
	void BringInHomePanel()
	{
		GameCenter.retrieveTopTenScores ();
		layer1PanelManager.BringIn ("achPanel");
		mainTabManager.BringIn ("HomePanel");
		achtab.SetState(0);
		rantab.SetState(1);
		tujiantab.SetState(1);
	}
	
	void BringInCreditPanel()
	{
		mainTabManager.BringIn ("CreditPanel");
	}
	
	void BringInHelpPanel()
	{
		mainTabManager.BringIn ("HelpPanel");
	}
	
	void BringInIAPPanel()
	{
		// On Android, a message goes to the GameInfo object and an event of the same name is
		// logged instead. Elsewhere, coverbg is shown and tubiao plays only when GameInfo.ifbuy is
		// true.
		if (Application.platform == RuntimePlatform.Android) {
			GameObject.Find ("GameInfo").SendMessage ("GoToYoumi");
			DIY_Plugins.LogEvent("GoToYoumi");
		} else {
			mainTabManager.BringIn ("IAPPanel");
			if(GameInfo.ifbuy){
				tubiao.ifplay = GameInfo.ifbuy;
				coverbg.localScale = new Vector3(1,1,1);
			}else{
				tubiao.ifplay = GameInfo.ifbuy;
				coverbg.localScale = new Vector3(0,0,0);
			}
		}
	}
	
	void BringInSetupPanel()
	{
		iTween.Stop(bg2);
		bg2.SetActiveRecursively(false);
		layer1PanelManager.BringIn ("SetupPanel");
	}
	
	void BringInSharePanel()
	{
		mainTabManager.BringIn ("SharePanel");
	}
}
