/*
 * Shows a one-time tip along with a temporary battle camera. At 1000 gold it shows the upgrade
 * tip; otherwise, at 2000 gold, it shows the buy-level tip. Each tip clears its own flag when
 * shown. The tip slides 40 units toward negative z while growing. A second later it slides back,
 * shrinks, and then destroys itself and the camera.
 */
using UnityEngine;

public class InGameTips : MonoBehaviour {
	private GameObject tmpCamera;
	private Camera tmpCamera2;
	void Start () {
		tmpCamera = (GameObject)Instantiate(Resources.Load("Prefabs/battleTmpCamera"));
		tmpCamera2 = tmpCamera.camera;
		// With 2000 gold and both flags set, only the upgrade tip shows, and the buy-level flag
		// stays set for a later run.
		if (GameInfo.memberInfo.gold>=1000&&GameInfo.memberInfo.upgradeState){
			GameInfo.memberInfo.upgradeState = false;
			transform.Find("inGameTips").renderer.material.mainTexture = (Texture2D)Resources.Load("Tips/upgradeTip");
		}
		else if (GameInfo.memberInfo.gold>=2000&&GameInfo.memberInfo.buyLevelState){
			GameInfo.memberInfo.buyLevelState = false;
			transform.Find("inGameTips").renderer.material.mainTexture = (Texture2D)Resources.Load("Tips/buylevelTip");
		}
		iTween.MoveAdd(gameObject, new Vector3(0,0,-40), 1);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.one,"oncomplete","Back"));
	}
	private void Back () {
		iTween.MoveAdd(gameObject, iTween.Hash("amount",new Vector3(0,0,40),"delay",1));
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.zero,"delay",1,"oncomplete","Die"));
	}
	private void Die () {
		Destroy(tmpCamera);
		Destroy(gameObject);
	}
}
