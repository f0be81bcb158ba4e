/*
 * Plays the award sequence. NumberShow counts jichufenzhi up to the award while it slides the text
 * and gongxihuode into view. OnNumberComplete then dismisses the small-game panel and starts the
 * fireworks coroutine. That coroutine chains into CompleteAlter, which resets positions, dismisses
 * the result panel, tells smallGamesManager to GoOn and adds the award to the member's gold. The
 * award field carries the amount from the first step to the last.
 */
using System.Collections;

public class JiangliController : UnityEngine.MonoBehaviour {
	public UIPanelManager smallGameManager;
	public UIPanelManager overManager;
	public UnityEngine.GameObject yanhua;
	public UnityEngine.GameObject gongxihuode;
	public SpriteText jichufenzhi;
	
	private int award;

	void NumberShow (int tonum) {
		award = tonum;
		int show2phasetime = 1;
		// Awards above 10 count up over three seconds instead of one.
		if(award>10){
			show2phasetime = 3;
		}
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to",award,"time",show2phasetime,"onupdate","OnNumberUpdate","oncomplete","OnNumberComplete"));
		iTween.MoveTo(gongxihuode ,iTween.Hash("position",new UnityEngine.Vector3(0,70,-2),"time",0.5f,"easetype",iTween.EaseType.spring));
		iTween.MoveTo(this.gameObject,iTween.Hash("position",new UnityEngine.Vector3(-170,-50,-2),"time",1,"easetype",iTween.EaseType.spring));
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",new UnityEngine.Vector3(80,80,1),"time",1,"easetype",iTween.EaseType.spring));
	}
	
	IEnumerator YanhuaShow(){
		// Spawns forty fireworks 0.05 seconds apart, about two seconds in all, then waits one more
		// second before CompleteAlter.
		int i = 40;
		while(i>0){
			UnityEngine.GameObject go=(UnityEngine.GameObject)UnityEngine.Object.Instantiate(yanhua);
			go.transform.parent = this.transform.parent;
			go.transform.position=new UnityEngine.Vector3(UnityEngine.Random.Range(-250,250),UnityEngine.Random.Range(200,-150),1);
			// The random scale runs from -0.5 to 2, and negative values mirror the copy.
			float scalesize = UnityEngine.Random.Range(-0.5f,2);
			go.transform.localScale = new UnityEngine.Vector3(scalesize,scalesize,1);
			i--;
			yield return new UnityEngine.WaitForSeconds(0.05f);
		}
		yield return new UnityEngine.WaitForSeconds(1);
		StartCoroutine(CompleteAlter());
	}
	
	void OnNumberUpdate(int newValue){
		jichufenzhi.Text = newValue.ToString();
	}
	
	void OnNumberComplete(){	
		this.smallGameManager.Dismiss();
		StartCoroutine(this.YanhuaShow());
	}
	
	IEnumerator CompleteAlter () {
		yield return 	new UnityEngine.WaitForSeconds(2);
		this.gongxihuode.transform.position = new UnityEngine.Vector3(0,300,-2);
		this.gameObject.transform.position = new UnityEngine.Vector3(71.78588f,300,-2);
		this.gameObject.transform.localScale = new UnityEngine.Vector3(50,50,1);
		this.overManager.Dismiss();
		UnityEngine.GameObject.Find("smallGamesManager").SendMessage("GoOn");
		// Gold is credited only when member info is loaded.
		if(GameInfo.memberInfo!=null){
		GameInfo.memberInfo.gold+=award;
		Main.main.gameUtils.UpdatePrizes();
		}
		
	}
}
