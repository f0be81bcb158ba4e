/*
 * Plays a transition scene. Start reads memberInfo.toScene and moves chongzi along one of two
 * iTween paths, and the oncomplete callback of that path loads the next level and hides the ads
 * that Awake shows. toScene 3 leads to level 3, and any other value leads to level 2; with no
 * member data, nothing moves.
 */
using UnityEngine;

public class LoadSceneController : MonoBehaviour {
	public UIPanelManager loadingMgr;
	public GameObject chongzi;
	private AsyncOperation async;
	public Transform[] goGamePath;
	public Transform[] goMainPath;
	
	void Awake(){
		transform.localScale = new Vector3(GameInfo.aspect,1,1);
		DIY_Plugins.showUmobADs();
	}
	
	void Start () {
		if(GameInfo.memberInfo != null){
			if(GameInfo.memberInfo.toScene == 3){
				GoGame();
			}else{
				GoMain();
			}
		}
	}
	
	void GoGame(){
		iTween.RotateTo(chongzi, iTween.Hash("rotation", new Vector3(0, 0, 270), "time", 2, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(chongzi, iTween.Hash("path", goGamePath, "time", 5, "easetype", iTween.EaseType.linear,"oncomplete","GoGameComplete","oncompletetarget", this.gameObject));	

		// With a 4-second delay, this rotation starts one second before the 5-second move ends, so
		// it tilts chongzi on the last leg.
		iTween.RotateTo(chongzi, iTween.Hash("rotation", new Vector3(0, 0, 300), "time", 1, "delay", 4, "easetype", iTween.EaseType.linear));
	}
	
	void GoGameComplete(){
		Application.LoadLevel(3);
		DIY_Plugins.hideUmobADs();
	}
	
	void GoMain(){
		// Unlike GoGame, this route sets its start pose directly before tweening from it.
		chongzi.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 120));
		chongzi.transform.localPosition = new Vector3(360, 90, -1);
		iTween.RotateTo(chongzi, iTween.Hash("rotation", new Vector3(0, 0, 90), "time", 1, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(chongzi, iTween.Hash("path", goMainPath, "time", 5, "easetype", iTween.EaseType.linear,"oncomplete","GoMainComplete","oncompletetarget", base.gameObject));	

		iTween.RotateTo(chongzi, iTween.Hash("rotation", new Vector3(0, 0, 110), "time", 2, "delay", 3, "easetype", iTween.EaseType.linear));
	}
	
	void GoMainComplete(){
		Application.LoadLevel(2);
		DIY_Plugins.hideUmobADs();
	}
}
