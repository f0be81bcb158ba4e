/*
 * Moves a group of pooled insects along one of the shared locus paths. InitQueueLocus builds a
 * formation from a queue table, and Update moves the whole group lap after lap until roundMax laps
 * are done. Every member is then sent Attacked, with coins suppressed. InitSequentialLocus instead
 * lets each SingleInsect follow the path itself, and StartMove releases the members one at a time
 * at the given interval. Die resets the lap and path state and returns the group to the insects
 * stack.
 */
using UnityEngine;
using System.Collections;

public class Insects : MonoBehaviour {
	private bool bPause;
	private bool bSequential;
	private bool bDonotMakeCoins;
	private int round;
	private int roundMax;
	public int locusNO;
	public int queueNO;
	private float moveSpeed;
	private float pathPercent;
	private Vector3[] path;
	private int type;
	private int memberNum;
	private Transform[] members;
	
	private bool isSequen;
	
	private float acc;//using for insect acc;
	private float playtime;
	private bool bAcc;
	
	
	public void InitCommon (int nType,int nLocus,float fSpeed) {
		bPause = true;
		type = nType;
		moveSpeed = fSpeed;
		locusNO = nLocus;
		path = Main.main.queueAndLocus.locuses[locusNO];
	}
	
	public void InitSequentialLocus(int nType,int nProfession,int nLocus,float fSpeed,int nNum,int nRound,int nScale,bool isSeq){
		isSequen = isSeq;
		bSequential = true;
		bPause = true;
		InitCommon(nType,nLocus,fSpeed);
		// Sequential members move along the path on their own, so the group object stays at the
		// origin.
		transform.position = Vector3.zero;//for origin pos
		memberNum = nNum;
		InitSequence(nProfession,nRound,nScale);
	}
	public void InitQueueLocus(int nType,int nProfession,int nLocus,float fSpeed,int nQueue,int nRound,int nScale,bool bacc){
		bSequential = false;
		playtime = 0;
		acc = 0;
		bAcc = bacc;
		roundMax = nRound;
		queueNO = nQueue;
		InitCommon(nType,nLocus,fSpeed);
		iTween.PutOnPath(gameObject,path,0);
		transform.localRotation = Quaternion.Euler(0,0,0);
		InitMembersQueue(nProfession,nQueue,nScale,nLocus);
	}
	private void InitSequence(int nProfession,int nRound,int nScale){
		members = new Transform[memberNum];
		for (int i=0;i<memberNum;i++){
			members[i] = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.newInsect).transform;
			members[i].GetComponent<SingleInsect>().InitSequence(transform,type,nProfession,i,locusNO,moveSpeed,nRound,nScale,isSequen);
		}
	}
	
	private void InitMembersQueue(int nProfession,int nQueue,int nScale,int nLocus){
		memberNum = Main.main.queueAndLocus.queuees[nQueue].Length;
		members = new Transform[memberNum];
		for (int i=0;i<memberNum;i++){
			members[i] = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.newInsect).transform;
			Vector3 position = Main.main.queueAndLocus.queuees[nQueue][i];
			members[i].GetComponent<SingleInsect>().InitMember(transform,type,nProfession,i,position,nScale);
			members[i].localRotation = Quaternion.Euler(0,0,0);
		}
		// Points the formation at a spot 5% along the path before it first moves.
		transform.LookAt(iTween.PointOnPath(path,0.05f));
	}
	
	public void AccelerateTemp(){
		moveSpeed = 0.2f;
		// pathPercent gains moveSpeed per second, so 0.2 means five seconds per lap. The next
		// completed lap ends the group.
		roundMax = 0;
	}
	
	public void StartMove(float time){
		StartCoroutine("IStartMove",time);
	}
	private IEnumerator IStartMove(float time){
		bPause = false;
		if (bSequential){
			foreach (Transform one in members){
				one.GetComponent<SingleInsect>().bPause = false;
				yield return new WaitForSeconds(time);
			}
		}
		yield return 0;
	}
	
	
	/************************** Update & Move**************************/
	void Update () {
		if ( Main.main==null || bSequential || bPause || Main.main.gameState!=Main.STATE.Fight ) return;
		Rot();
		Move();
	}
	private void Rot () {
		float nextRot = pathPercent+0.02f;
		if (nextRot>1) nextRot = 0.0f;
		foreach (Transform one in members)
			if (one.parent==transform) one.localRotation = Quaternion.identity;
		transform.LookAt(iTween.PointOnPath(path,nextRot));
	}
	private void Move(){		
		playtime+=Time.deltaTime;
		iTween.PutOnPath(gameObject,path,pathPercent);
		
		// With bAcc set, (int)playtime%3==0 holds during seconds 0, 3, 6 and so on. During those
		// seconds each frame draws a new boost of 0.1 to 0.3.
		if ((int)playtime%3==0 && bAcc) acc = Random.Range(0.1f,0.3f);
		else acc = 0;
		pathPercent += Time.deltaTime*(moveSpeed+acc);
		
		if (pathPercent>1){
			pathPercent = 0;
			// round is incremented before the comparison, so roundMax 2 ends the group after its
			// second lap, while 0 or 1 ends it after the first.
			if ((round+=1) >=roundMax){
				SendAllAttacked(false);
			}
		}
	}
	/************************** Die part***************************/
	private void SendAllAttacked(bool bMakeCoins){
		bPause = true;
		bDonotMakeCoins = !bMakeCoins;
		StartCoroutine("ISendAllAttacked");
	}
	private IEnumerator ISendAllAttacked(){
		// Sequential members are paused first, so they stop moving while hits land 0.2 seconds
		// apart. Members no longer parented to the group are skipped.
		if (bSequential){
			for (int i=0;i<memberNum;i++)
				if (members[i].parent==transform) members[i].GetComponent<SingleInsect>().bPause = true;
		}
		for (int i=0;i<memberNum;i++){
			if (members[i].parent==transform){
				if (bDonotMakeCoins) members[i].GetComponent<SingleInsect>().bDonotMakeCoins = true;
				members[i].SendMessage("Attacked",1);
				yield return new WaitForSeconds(0.2f);
			}
		}

	}
	
	private void Die(){
		round = 0;
		bPause = false;
		pathPercent = 0;
		Main.main.objectsStacks.PushStack(ObjectsStacks.STACKTYPE.insects,gameObject);
	}
}
