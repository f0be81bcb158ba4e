/*
 * YanhuaShow spawns 20 copies of yanhua 0.1 s apart, at random positions and sizes under this
 * object's parent. One second later it dismisses overManager and sends GoOn to the
 * smallGamesManager object.
 */
using UnityEngine;
using System.Collections;

public class YanhuaShowControll : MonoBehaviour {
	public UIPanelManager overManager;
	public GameObject yanhua;
	
	void YanhuaShow(){
		StartCoroutine(IYanhuaShow());
	}
	
	IEnumerator IYanhuaShow() {
		int count = 20;
		while(count>0){
			GameObject go = (GameObject)Instantiate(yanhua);
			go.transform.parent = this.transform.parent;
			go.transform.position = new Vector3(Random.Range(-250, 250), Random.Range(200, -150), 1);
			float scalesize = Random.Range(0.5f, 2);
			go.transform.localScale = new Vector3(scalesize,scalesize,1);
			count --;
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(1);
		overManager.Dismiss();
		GameObject.Find("smallGamesManager").SendMessage("GoOn");
	}
}
