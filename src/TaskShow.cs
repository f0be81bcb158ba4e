/*
 * Shows one kill task: kill a number of insects of one type and profession before the clock runs
 * out. Init sets the clock and starts a countdown that ticks once per second. CheckUpdateNums is
 * called for each kill and redraws the two-digit counters. Meeting the goal chains the iTween
 * callbacks Animate, Animate2 and MakeCoins to pay coins, and running out of time slides the panel
 * away. Both paths end in Die, which destroys the panel and asks insectsLocus for a new task.
 */
using UnityEngine;

public class TaskShow : MonoBehaviour {
	
	private int type;
	private int profession;
	private int kill;
	private int killed;  //the num player already killed
	private int taskTime; //the time all seconds
	private bool bComplete;
	
	public void Init(int nKill, int nType, int nProfession)
	{
		kill = nKill;
		type = nType;
		profession = nProfession;
		// Five seconds per kill, capped at 99 because the clock shows two digits; kill 12 gives 60
		// s and kill 25 gives 99.
		taskTime = kill*5;
		if(taskTime > 99)
			taskTime = 99;
		
		if(Main.main.texturesManager != null)
		{
			transform.Find("taskInectIcon").renderer.material.mainTexture = 
				Main.main.texturesManager.insectsTexs[type, nProfession, 0];
		}
		
		// Starts at -1 because the next call counts as a kill, which brings killed to 0 and draws
		// the initial counters; with kill 0, that call completes the task at once.
		killed = -1; //init to -1
		CheckUpdateNums(type, profession);
		SetClockTex(taskTime);
		
		InvokeRepeating("CountDown", 1.0f, 1.0f);
	}
	
	private void CountDown()
	{
		taskTime--;
		
		SetClockTex(taskTime);
		
		// Completion does not cancel this repeat, so bComplete is what keeps a finished task from
		// timing out.
		if(taskTime <= 0)
		{
			CancelInvoke("CountDown");
			//times out
			if(!bComplete)
				TimeOut();
		}
	}
	
	//set the remain time texture
	private void SetClockTex(int nTime)
	{
		if(Main.main.texturesManager != null)
		{
			// Shows the tens and units digits; 47 shows 4 and 7.
			transform.Find("taskTime0").renderer.material.mainTexture = Main.main.texturesManager.timeNums[(nTime/10)%10];
			transform.Find("taskTime1").renderer.material.mainTexture = Main.main.texturesManager.timeNums[nTime%10];
		}
	}
	
	public void CheckUpdateNums(int nCheckType, int nCheckProfession)
	{
		// Kills of other insects, and any kill after completion, are ignored.
		if(bComplete || nCheckType != type || nCheckProfession != profession)
			return;
		
		killed++;
		if(killed == kill)
		{
			bComplete = true;
			//show the win texture
			transform.Find("taskComplete").renderer.enabled = true;
			transform.Find("time").gameObject.active = false;
			transform.Find("taskTime0").gameObject.active = false;
			transform.Find("taskTime1").gameObject.active = false;
			
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-210.0f, 0.0f, -160.0f)));
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(2.0f, 1.0f, 2.0f), "oncomplete", "Animate"));
		}
		
		if(Main.main.texturesManager == null)
			return;
		
	    transform.Find("taskNum0").renderer.material.mainTexture = Main.main.texturesManager.taskShowNums[killed/10];
		transform.Find("taskNum1").renderer.material.mainTexture = Main.main.texturesManager.taskShowNums[killed%10];
		
		transform.Find("taskNum2").renderer.material.mainTexture = Main.main.texturesManager.taskShowNums[kill/10];
		transform.Find("taskNum3").renderer.material.mainTexture = Main.main.texturesManager.taskShowNums[kill%10];
	}
	
	private void Animate()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-230.0f, 0.0f, -160.0f), "time", 0.2f, "delay", 1,
		                                     "oncomplete", "Animate2"));
	}
	
	private void Animate2()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-190.0f, 0.0f, -160.0f), "time", 0.2f, 
		                                     "oncomplete", "MakeCoins"));
	}
	
	private void MakeCoins()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-450.0f, 0.0f, -160.0f), "oncomplete", "Die"));
		
		// Pays 5 × kill × the insect's award value; kill 4 with an award of 3 gives 60 coins.
		Main.main.gameUtils.MakeCoins(Vector3.zero, 5*kill*GameInfo.INSECTS_AWARDS[type,profession], 0, 0);
	}
	
	private void TimeOut()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(-300.0f, 0.0f, 0.0f), "oncomplete", "Die"));
	}
	
	private void Die()
	{
		// Destroy takes effect after the current frame, so the message below still runs.
		Destroy(gameObject);
		
		GameObject.Find("insectsLocus").SendMessage("InvokeRandomTask");
	}
	
}
