/*
 * Plays the award for Main.main.nextHonor: shows its big texture and grows it into place over 3 s.
 * After a 2 s pause it shrinks toward (0,28,90) over 2 s. Die then marks that prize as owned and
 * refreshes the current prize. For the first three honors, Die also opens a tips prefab when
 * helpState is -1.
 */
using UnityEngine;

public class GetHonor : MonoBehaviour {
	
	GameObject tmpCamera;
	
	// Use this for initialization
	void Start () {
		tmpCamera = Instantiate(Resources.Load("Prefabs/battleTmpCamera")) as GameObject;
		
		
		if(Main.main.texturesManager != null)
		{
			transform.Find("ch2").renderer.material.mainTexture = Main.main.texturesManager.honorsBig[Main.main.nextHonor];
		}
		
		iTween.MoveTo(gameObject,Vector3.zero,3f);
		iTween.ScaleTo(gameObject,Vector3.one,3f);
		iTween.FadeTo(gameObject,iTween.Hash("alpha",1,"time",3,"oncomplete","FadeOut"));
		
		// The depth is raised to 0 while the award shows; Die puts it back to -2.
		GameObject.Find("smallGames").camera.depth = 0;
		GameObject.Find("TabPanelManager").SendMessage("OpenYanhuaShow");
	}
	
	void FadeOut()
	{
		iTween.MoveTo(gameObject,iTween.Hash("position",new Vector3(0,28,90),"time",2,"delay",2f));
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.zero,"time",2,"delay",2f,"oncomplete","Die"));
	}
	
	void Die()
	{
		Destroy(tmpCamera);
		Destroy(gameObject);
		// Destroy takes effect at the end of the frame, so the lines below still run.
		GameInfo.memberInfo.prizes[Main.main.nextHonor].have = true;
		Main.main.SetCurPrize();
		
		GameObject.Find("smallGames").camera.depth = -2;
		if(Main.main.nextHonor<3 && Main.main.helpState == -1)
		{
			GameObject.Find("guiFunctions").SendMessage("CreateUIPrefab","inGameTipsP");
		}
	}
}
