/*
 * Moves one insect and animates its sprite in one of several modes chosen by memberType:
 * free-flying singles, members that fly in and loop along a locus, sequential queue insects on an
 * offset copy of a locus, and climbers that walk locus paths with pauses and reversals. Each
 * initializer sets memberType, scale, path and timing, then calls startMove or startQueue.
 * UpdatePerFrame then advances the insect every frame and, once playTime passes maxTime, starts
 * the next movement routine for its type and profession. Sprite frames cycle through a repeating
 * Invoke of changeTextures, set up by PlayAnim and cancelled by StopTextures. Departure goes
 * through AccelerateMember, AccelerateTemp or FlySingleQuit and ends in QuitAll, which calls
 * Attacked(0) with coin making turned off.
 */
using UnityEngine;
using System.Collections;

public class SingleInsect : InsectBase
{
	/// <summary>
	/// changeTextures wraps this from endFrame back to startFrame, so the range includes both ends.
	/// </summary>
	private int curFrame;		//当前要播放的帧数
	private int startFrame;		//动作开始的帧
	private int	endFrame;		//动作结束的帧
	/// <summary>
	/// A NewSingle insect only translates while this is above zero, so setting it to 0 halts both
	/// its forward motion and its action timeout.
	/// </summary>
	public float maxTime;		//该动作的最大时间
	public float	playTime;		//动作用的时间计数
	public int	maxAngle;		//需要转动的最大角度
	public int	turnAngle;		//需要转动的角度
	public float	acc;			//动作的加速度
	/// <summary>
	/// Only climbing type 6 uses this: it builds up by acc * 0.05 each frame in the GO state and is
	/// added to moveSpeed.
	/// </summary>
	public float	acc2;		//动作的加速度2
	/// <summary>
	/// Once set, reaching the screen edge no longer restarts startMove, and climbers no longer
	/// switch to a new locus at the end of their path.
	/// </summary>
	private bool die;			//昆虫死亡标志
	private int bugNO;			//队伍中昆虫的序号
	private bool isSqes;		//是否是队列，如果是队列则不需要随机变化速度
	/// <summary>
	/// The X/Z scale that the ping-pong pulse tween swings to; setScale picks it as scale minus 2
	/// or 4, or plus 2 or 4.
	/// </summary>
	private int pulseScale;
	private float r;
	private int amount;			//队列的数量
	/// <summary>
	/// An integer from -30 to 9. When a NewSingle insect's z drops below it, the insect turns back
	/// toward z = 30.
	/// </summary>
	private float turnZ;		//昆虫转身的z坐标位置

	/// <summary>
	/// A fresh array, so the per-insect height and lane offset never touch the shared locus.
	/// </summary>
	private Vector3[] thePath;	//队列的路径
	/// <summary>
	/// Only special insects add to this. Once it passes 1000 seconds, they are sent off screen.
	/// </summary>
	private float flyAllTime;	//昆虫总时间，用来控制昆虫跳跃和特殊昆虫飞出去的时间
						
	public enum INSECT_STATE
	{
		GO,			//直行或者上坡
		ACC,		//加速
		STOP,		//停顿
		TURN,		//转弯
		BACK,		//后退
		CLEAR,		//队伍中的昆虫被销毁，向主角飞则效果
	}
	
	//昆虫的动作状态
	public INSECT_STATE insectState;
	
	//昆虫动作启动总程序
	IEnumerator startMove()
	{
		// An integer from 1 to 4, since the integer Random.Range excludes its maximum; it becomes
		// the duration of one half of the scale pulse.
		int time = Random.Range(1,5);
		// Flying species are placed at a screen edge by initStart, start their movement coroutine
		// and begin pulsing. Ground species only get a GO state and timing here and are moved by
		// UpdatePerFrame.
		switch(type)
		{
		case 0:
			iTween.Stop(gameObject);
			initStart();
			switch(profession)
			{
			case 0:
				StartCoroutine("BeeNormalMove");
				break;
			case 2:
				StartCoroutine("BeeMagicMove");
				break;
			case 3:
				BeeWarMove();
				break;
			case 4:
				StartCoroutine("BeeWealthMove");
				break;
			}
			transform.localScale = new Vector3(scale,1,scale);
			setScale();
			// Swings X and Z between the scale just set and pulseScale until iTween.Stop. For
			// example, with scale 10, pulseScale 8 and time 3, the insect shrinks to 8 over 3
			// seconds and grows back.
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(pulseScale,1,pulseScale),"time",time,"easetype",iTween.EaseType.easeInOutSine,"looptype",iTween.LoopType.pingPong));
			break;
		case 1:
			iTween.Stop(gameObject);
			transform.localScale = new Vector3(scale,1,scale);
			initStart();
			setScale();
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(pulseScale,1,pulseScale),"time",time,"easetype",iTween.EaseType.easeInOutSine,"looptype",iTween.LoopType.pingPong));
			StartCoroutine("PiaoMove");
			break;
		case 2:
			iTween.Stop(gameObject);
			transform.localScale = new Vector3(scale,1,scale);
			initStart();
			StartCoroutine("TLMove");
			setScale();
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(pulseScale,1,pulseScale),"time",time,"easetype",iTween.EaseType.easeInOutSine,"looptype",iTween.LoopType.pingPong));
			break;
		case 3:
			iTween.Stop(gameObject);
			transform.localScale = new Vector3(scale,1,scale);
			initStart();
			StartCoroutine("DJXMove");
			setScale();
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(pulseScale,1,pulseScale),"time",time,"easetype",iTween.EaseType.easeInOutSine,"looptype",iTween.LoopType.pingPong));
			break;
		case 4:
			iTween.Stop(gameObject);
			transform.localScale = new Vector3(scale,1,scale);
			initStart();
			StartCoroutine("ButterflyMove");
			setScale();
			iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(pulseScale,1,pulseScale),"time",time,"easetype",iTween.EaseType.easeInOutSine,"looptype",iTween.LoopType.pingPong));
			break;
		case 5:		//蚂蚁的飞行动作全部为地上
			switch(profession)
			{
			// No initStart and no coroutine are used, so the climber keeps the position
			// InitClimbeInsect gave it. 3.2 s is the first leg before pauseClimb.
			case 0:
				iTween.Stop(gameObject);
				transform.localScale = new Vector3(scale,1,scale);
				insectState = INSECT_STATE.GO;
				playTime = 0;
				maxTime = 3.2f;
				moveSpeed = 0.00025f;
				break;
			case 2:
				iTween.Stop(gameObject);
				transform.localScale = new Vector3(scale,1,scale);
				initStart();
				StartCoroutine("MaoMagicMove");
				setScale();
				iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(pulseScale,1,pulseScale),"time",time,"easetype",iTween.EaseType.easeInOutSine,"looptype",iTween.LoopType.pingPong));
				break;
			case 3:
				iTween.Stop(gameObject);
				transform.localScale = new Vector3(scale,1,scale);
				initStart();
				StartCoroutine("MaoWarMove");
				setScale();
				iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(pulseScale,1,pulseScale),"time",time,"easetype",iTween.EaseType.easeInOutSine,"looptype",iTween.LoopType.pingPong));
				break;
			}
			break;
		case 6:
			switch(profession)
			{
			// These values match the ones startClimb sets for this species, so the first leg
			// behaves like later ones.
			case 0:
				iTween.Stop(gameObject);
				transform.localScale = new Vector3(scale,1,scale);
				insectState = INSECT_STATE.GO;
				playTime = 0;
				maxTime = Random.Range(0.9f,1.3f);
				acc = 0.001f;
				acc2 = 0;
				moveSpeed = 0.0015f;
				insectState = INSECT_STATE.GO;
				break;
			default:
				iTween.Stop(gameObject);
				transform.localScale = new Vector3(scale,1,scale);
				initStart();
				StartCoroutine("XieziMove");
				setScale();
				iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(pulseScale,1,pulseScale),"time",time,"easetype",iTween.EaseType.easeInOutSine,"looptype",iTween.LoopType.pingPong));
				break;
			}
			break;
		case 7:
			iTween.Stop(gameObject);
			transform.localScale = new Vector3(scale,1,scale);
			insectState = INSECT_STATE.GO;
			playTime = 0;
			maxTime = Random.Range(2.0f,3.5f);
			acc = Random.Range(0.0f,0.001f);
			moveSpeed = 0.0015f;
			break;
		// Type 8 starts no movement routine, and UpdatePerFrame has no type 8 case. The insect
		// keeps flying straight until it crosses the screen bounds, where it is destroyed.
		case 8:
			iTween.Stop(gameObject);
			initStart();
			transform.localScale = new Vector3(scale,1,scale);
			insectState = INSECT_STATE.GO;
			playTime = 0;
			maxTime = 3.2f;
			moveSpeed = speedBackup;
			PlayAnim(0,16,0.2f);
			break;
		}
		
		// The coroutine only launches the branch above; it finishes one frame later.
		yield return null;
	}
	
	//昆虫队列中的各个昆虫得开始时间必须错开，不能同时开始，所以在这里将每一个的特殊昆虫再FlyAnim中调用该函数为队列昆虫加上飞
	
	void SetMember()
	{
		// Runs when the fly-in tween from initQueue completes. Until then memberType is None, so
		// UpdatePerFrame leaves the insect alone.
		memberType = MEMBER_TYPE.NewMember;
	}
	
	
	//队列昆虫的初始化
	public void initQueue(int nType, int nProfession,int nLocusNO,int nIndex, int nFrame0, int nFrame1, int nScale,int nAmount, int nTime)
	{
		iTween.Stop(gameObject);
		memberType = MEMBER_TYPE.None;
		amount = nAmount;
		playTime = 0;
		// After this many seconds in NewMember mode, UpdatePerFrame hands the insect to
		// AccelerateMember.
		maxTime = nTime;
		scale = nScale;
		// Spaces members evenly along the locus. For example, index 2 of 5 starts at 0.4. With
		// nAmount zero, float division gives a non-finite value rather than an exception.
		pathPercent = (float)nIndex / nAmount;
		Init(nType,nProfession);
		path = (Vector3[])Main.main.queueAndLocus.locuses[nLocusNO].Clone();
		for(int i = 0; i < path.Length;i++)
		{
			// A copy of the shared locus takes this insect's height, so other users of the same
			// locus keep their own Y.
			path[i] = new Vector3(path[i].x,scale*0.1f,path[i].z);
		}
		die = false;
		// A two-point flight from the screen corner of the slot's quadrant to the slot itself. The
		// insect starts at the corner and is carried in over 2 s.
		Vector3[] flyInPath = new Vector3[2];
		flyInPath[0] = getMemberPosition(iTween.PointOnPath(path,pathPercent));
		transform.position = flyInPath[0];
		flyInPath[1] = iTween.PointOnPath(path,pathPercent);
		PlayAnim(nFrame0, nFrame1, 0.1f);
		transform.localScale = new Vector3(nScale,1,nScale);
		
		iTween.MoveTo(gameObject,iTween.Hash("path",flyInPath,"orienttopath",true,"looktarget",flyInPath[1],"time",2f,"oncomplete","SetMember"));
	}

	//动作待机群落中的昆虫的初始化
	public void initInsect(int nType, int nProfession, int nScale, float nSpeed,bool oneLife)
	{
		turnZ = Random.Range(-30,10);
		Init(nType,nProfession);
		scale = nScale;
		iTween.Stop(gameObject);
		die = false;
		// NewSingle selects the free-flight branch of UpdatePerFrame.
		memberType = MEMBER_TYPE.NewSingle;
		transform.position = new Vector3(transform.position.x,scale*0.1f,transform.position.z);
		// The movement coroutines read speedBackup as the base forward speed for each new action.
		speedBackup = nSpeed;
		bOneLife = oneLife;
		StartCoroutine("startMove");
	}
	
	//动作待机群落中的特殊昆虫的初始化
	public void initSpecialInsect(int nType,int nProfession,int nScale,float nSpeed)
	{
		flyAllTime = 0;
		turnZ = Random.Range(-30,10);
		Init(nType,nProfession);
		//设置奖励
		int [] awards = new int[5]{60,100,140,200,300};
		award = awards[Main.main.currentLevel - 1];
		// isSpecial turns on the flyAllTime timeout in UpdatePerFrame.
		isSpecial = true;
		AddLeaderLight();
		scale = nScale;
		iTween.Stop(gameObject);
		transform.position = new Vector3(transform.position.x,scale*0.1f,transform.position.z);
		die = false;
		memberType = MEMBER_TYPE.NewSingle;
		speedBackup = nSpeed;
		StartCoroutine("startMove");
	}
	
	void AddLeaderLight()
	{
		// Loads the prefab from Resources and parents it to the insect, so the glow follows and
		// scales with it.
		GameObject leaderLight = (GameObject)Instantiate(Resources.Load("Prefabs/leaderLight"));
		leaderLight.transform.parent = transform;
		leaderLight.transform.localPosition = -Vector3.up;
		leaderLight.transform.localScale = new Vector3(1.5f,1,1.5f);
	}
	
	//爬坡昆虫的初始化
	public void InitClimbeInsect(int nType, int nProfession,int nLocusNO,int nScale,bool oneLife)
	{
		Init(nType,nProfession);
		scale = nScale;
		iTween.Stop(gameObject);
		//获得所需爬坡的路径
		path = Main.main.queueAndLocus.locuses[nLocusNO];
		for(int i = 0; i < path.Length;i++)
		{
			path[i] = new Vector3(path[i].x,-8,path[i].z);
		}
		die = false;
		locusNO = nLocusNO;
		pathPercent = 0;
		transform.position = path[0];
		memberType = MEMBER_TYPE.Climb;
		insectState = INSECT_STATE.GO;
		StartCoroutine("startMove");
		bOneLife = oneLife;
		// For types 6 and 7, these frame ranges match the ones startClimb plays, so the first leg
		// animates like later ones.
		switch(type)
		{
		case 5:
			switch(profession)
			{
			case 0:
				PlayAnim(0,20,0.2f);
				break;
			}
			break;
		case 6:
			switch(profession)
			{
			case 0:
				PlayAnim(0,5,0.2f);
				break;
			}
			break;
		case 7:
			switch(profession)
			{
			case 0:
				PlayAnim(0,12,0.2f);
				break;
			case 3:
				PlayAnim(0,10,0.2f);
				break;
			case 4:
				PlayAnim(0,10,0.2f);
				break;
			}
			break;
			
		}
	}

	//得到昆虫开始的位置
	void initStart()
	{
		// Puts the insect on a random screen edge. It then faces a point on the z = 0 line with x
		// from -80 to 79, so it always heads inward.
		transform.position = getPosition();
		int ra = Random.Range(-80,80);
		transform.LookAt(new Vector3(ra,transform.position.y,0));
	}
	
	//队列
	public void InitSequence(Transform tParent,int nType, int nProfession, int nNO, int nLocus,float fMoveSpeed,int nRound, int nScale,bool isSqe)
	{
		iTween.Stop(gameObject);
		Init(nType,nProfession);
		memberType = MEMBER_TYPE.Sequential;
		// UpdatePerFrame leaves a Sequential insect in place while bPause is true, so the queue
		// starts frozen.
		bPause = true;
		insectState = INSECT_STATE.GO;
		bugNO = nNO;
		playTime = 0;
		roundMax = nRound;
		round = 0;
		acc = 0;
		pathPercent = 0;
		moveSpeed = fMoveSpeed;
		locusNO = nLocus;
		isSqes = isSqe;
		scale = nScale;
		path = Main.main.queueAndLocus.locuses[locusNO];
		thePath = new Vector3[path.Length];
		for(int i = 0; i < path.Length;i++)
		{
			thePath[i] = new Vector3(path[i].x,scale*0.1f,path[i].z);
		}
		//获得队伍中昆虫的路径
		if(!isSqe && bugNO != 0)
		{
			PathOffset();
		}
		transform.localScale = new Vector3(nScale,1,nScale);
		//获得队伍昆虫的位移位置
		iTween.PutOnPath(gameObject,thePath,pathPercent);
		transform.parent = tParent;
		startQueue();
	}
	
	/// <summary>
	/// Even bugNO values shift to lower z and odd ones to higher z, by 10 * bugNO. For example,
	/// bugNO 1 moves by +10, 2 by -20 and 3 by +30, so lanes alternate and spread wider.
	/// </summary>
	void PathOffset()
	{
		int laneSpacing = 10;
		for(int i = 0; i < path.Length; i++)
		{
			if(bugNO % 2 == 0)
				thePath[i] = new Vector3(thePath[i].x,thePath[i].y,thePath[i].z - laneSpacing * bugNO);
			else
				thePath[i] = new Vector3(thePath[i].x,thePath[i].y,thePath[i].z + laneSpacing * bugNO);
		}
	}
	//普通昆虫对象初始化
	public void InitMember(Transform tParent,int nType, int nProfession, int nNO,Vector3 position, int nScale)
	{
		// UpdatePerFrame has no Member branch, so a Member only moves with its parent transform.
		memberType = MEMBER_TYPE.Member;
		bugNO = nNO;
		scale = nScale;
		transform.localScale = new Vector3(nScale,1,nScale);
		Init(nType,nProfession);
		transform.parent = tParent;
		transform.localPosition = new Vector3(position.x,scale*0.1f,position.z);
		//开始运动
		startQueue();
	}
	
	//开始昆虫队列的动作
	void startQueue()
	{
		// Types 0 to 6 all cycle frames 0 to 5 every 0.2 s. Other types start no animation here.
		switch(type)
		{
		case 0:
			PlayAnim(0,5,0.2f);
			break;
		case 1:
			PlayAnim(0,5,0.2f);
			break;
		case 2:
			PlayAnim(0,5,0.2f);
			break;
		
		case 3:
			PlayAnim(0,5,0.2f);
			break;
		
		case 4:
			PlayAnim(0,5,0.2f);
			break;
		
		case 5:
			PlayAnim(0,5,0.2f);
			break;
		
		case 6:
			PlayAnim(0,5,0.2f);
			break;
		}
	}

	//作为昆虫功能的基础，每帧都要执行的内容
	protected override void UpdatePerFrame()
	{
		if(memberType == MEMBER_TYPE.Sequential)
		{
			if(bPause)
				return;
			playTime += Time.deltaTime;
			if(!isSqes)
			{
				// acc is re-rolled every frame during even whole seconds (0–1 s, 2–3 s and so on)
				// and held at its last value during odd ones.
				int wholeSeconds = (int)playTime;
				if(wholeSeconds%2==0)
				{
					// Insects further back in the queue get a higher minimum boost, so they tend
					// to catch up and bunch.
					if(bugNO<=1)
						acc = Random.Range(0.3f,1.0f);
					else if(bugNO>1&&bugNO<=3)
					{
						acc = Random.Range(0.5f,1.5f);
					}else if(bugNO>3)
					{
						acc = Random.Range(0.7f,1.5f);
					}
				}
			}
			
			iTween.PutOnPath(gameObject,thePath,pathPercent);
			// For example, moveSpeed 0.05, acc 0.5 and a 0.02 s frame give 0.05 * 1.5 * 0.02 =
			// 0.0015 of the path per frame.
			pathPercent += Time.deltaTime * moveSpeed * (1+acc);
			// Each wrap counts one lap. After roundMax laps the insect is removed through
			// Attacked(0) without coins.
			if(pathPercent > 1)
			{
				pathPercent = 0;
				round ++;
				if(round >= roundMax)
				{
					bDonotMakeCoins = true;
					Attacked(0);
				}
			}
			// Faces the point it will occupy next frame, so it looks along the path.
			transform.LookAt(iTween.PointOnPath(thePath,pathPercent));
		}
		else if(memberType == MEMBER_TYPE.NewMember)
		{
			if(Main.main.gameState != Main.STATE.Fight)
				return;
			//只需要路线上不跳跃的一帧一帧的跳就可以了
			iTween.PutOnPath(gameObject,path,pathPercent);
			// This works out to 0.1 of the path per second, one lap every 10 s, no matter what
			// moveSpeed is.
			pathPercent += Time.deltaTime * 50 * 2f/1000;
			if(pathPercent > 1)
			{
				pathPercent = 0;
			}
			transform.LookAt(iTween.PointOnPath(path,pathPercent));
			playTime += Time.deltaTime;
			if(playTime > maxTime)
			{
				AccelerateMember();
			}
		}
		else if(memberType == MEMBER_TYPE.NewSingle)
		{
			if(isSpecial)	//判断无限飞行的特殊昆虫
			{
				flyAllTime += Time.deltaTime;
				if(flyAllTime > 1000)
				{
					die = true;
					flyAllTime = 0;
					FlySingleQuit();
				}
			}
			//判断昆虫是否碰撞屏幕边缘，靠近后退出动画
			if(transform.position.x < -185 || transform.position.x > 185 || transform.position.z > 135)
			{
				if(type == 8)
				{
					die = true;
					bDonotMakeCoins = true;
					Attacked(0);
				}
				if(!die)
				{
					//将主屏幕中飞行的昆虫从新回到屏幕
					moveSpeed = -1;
					maxTime = 0;
					StartCoroutine("startMove");
				}
			}
			else if(transform.position.z < turnZ && insectState != INSECT_STATE.CLEAR)	//靠近此位置旋转到屏幕飞回
			{
				if(transform.forward.x >= 0)
					iTween.LookTo(gameObject,new Vector3(60,scale*0.1f,30),5);
				else
					iTween.LookTo(gameObject,new Vector3(-60,scale*0.1f,30),5);
			}
			if(maxTime > 0)
			{
				// Speed is (1 + moveSpeed) * 30 units per second. For example, moveSpeed 0.5 gives
				// 45, and StopAnim's -0.9 gives a 3 unit/s creep.
				transform.Translate(Vector3.forward * Time.deltaTime * (1+moveSpeed) * 30);
				switch(insectState)
				{
				case INSECT_STATE.ACC:
					// acc is added once per frame, not per second. For example, acc 0.1 over 30
					// frames raises moveSpeed by 3, giving 120 units/s.
					moveSpeed += acc;
					break;
				}
				playTime += Time.deltaTime;
				transform.position = new Vector3(transform.position.x,scale*0.1f,transform.position.z);
				// Picks the next action for the species. Type 5 only acts for professions 2 and 3;
				// types 7 and 8 have no case and keep their current motion.
				if(playTime > maxTime)
				{
					switch(type)
					{
					case 0:			//蜜蜂
						switch(profession)
						{
						case 0:
							StartCoroutine("BeeNormalMove");
							break;
						case 2:
							StartCoroutine("BeeMagicMove");
							break;
						case 3:
							BeeWarMove();
							break;
						case 4:
							StartCoroutine("BeeWealthMove");
							break;
						}
						break;
					case 1:		//飘虫
						StartCoroutine("PiaoMove");
						break;
					case 2:		//天牛
						StartCoroutine("TLMove");
						break;
					case 3:		//大甲虫
						StartCoroutine("DJXMove");
						break;
					case 4:		//苍蝇蝴蝶
						StartCoroutine("ButterflyMove");
						break;
					case 5:		//飞蚂蚁
						switch(profession)
						{
						case 2:
							StartCoroutine("MaoMagicMove");
							break;
						case 3:
							StartCoroutine("MaoWarMove");
							break;
						}
						break;
					case 6:		//甲虫
						StartCoroutine("XieziMove");
						break;
					}
				}
			}
		}
		else if(memberType == MEMBER_TYPE.Climb)
		{
			// STOP leaves the climber where it is until an Invoke from pauseClimb or backClimb
			// changes its state. CLEAR is handled in the branch further down.
			if(insectState != INSECT_STATE.STOP && insectState != INSECT_STATE.CLEAR)
			{
				playTime += Time.deltaTime;
				iTween.PutOnPath(gameObject,path,pathPercent);
				switch(type)
				{
				case 5:			//蚂蚁
					switch(profession)
					{
					case 0:
						// At the end of the path, a living ant switches to locus 29 or 30 (integer
						// range, upper bound excluded) and starts over.
						if(!die && pathPercent > 1)
						{
							int ranNO = Random.Range(29,31);
							path = Main.main.queueAndLocus.locuses[ranNO];
							for(int i = 0; i < path.Length; i++)
							{
								path[i] = new Vector3(path[i].x,-8,path[i].z);
							}
							pathPercent = 0;
							playTime = 0;
							insectState = INSECT_STATE.GO;
						}
						if(playTime >= maxTime)
						{
							playTime = 0;
							pauseClimb();
						}
						else
						{
							// For example, 0.00025 * 60 = 0.015 of the path per second, so a full
							// path takes about 67 s of walking.
							pathPercent += Time.deltaTime * 60 * moveSpeed;
							transform.LookAt(iTween.PointOnPath(path,pathPercent));
						}
						break;
					}
					break;
				case 6:			//甲虫
					switch(profession)
					{
					case 0:
						if(!die && pathPercent > 1)
						{
							int ranNO = Random.Range(3,5);
							path = Main.main.queueAndLocus.locuses[ranNO];
							for(int i = 0; i < path.Length; i++)
							{
								path[i] = new Vector3(path[i].x,-8,path[i].z);
							}
							moveSpeed = 0.0015f;
							acc = 0.0001f;
							pathPercent = 0;
							playTime = 0;
							maxTime = Random.Range(1,2.5f);
							insectState = INSECT_STATE.GO;
						}
						if(playTime > maxTime)
						{
							StopTextures();
							playTime = 0;
							pauseClimb();
						}
						else
						{
							switch(insectState)
							{
							case INSECT_STATE.GO:
								// Speed builds up gradually. With acc 0.0001, acc2 rises by
								// 0.000005 per frame, so after 100 frames the rate is 80 * (0.0015
								// + 0.0005) = 0.16 per second.
								acc2 += acc * 0.05f;
								pathPercent += Time.deltaTime * 80 * (moveSpeed + acc2);
								transform.LookAt(iTween.PointOnPath(path,pathPercent));
								break;
							case INSECT_STATE.BACK:
								// backClimb makes moveSpeed negative, so pathPercent falls.
								// Looking at the point behind and then turning 180° keeps the
								// insect facing up the path while it slides back.
								pathPercent += Time.deltaTime * 80 * (moveSpeed);
								transform.LookAt(iTween.PointOnPath(path,pathPercent));
								transform.Rotate(Vector3.up,180);
								break;
							}
						}
						break;
					}
					break;
				case 7:
					if(!die && pathPercent > 1)
					{
						int ranNO = Random.Range(1,3);
						path = Main.main.queueAndLocus.locuses[ranNO];
						for(int i = 0; i < path.Length; i++)
						{
							path[i] = new Vector3(path[i].x,-8,path[i].z);
						}
						moveSpeed = 0.0015f;
						pathPercent = 0;
						playTime = 0;
						insectState = INSECT_STATE.GO;
					}
					// A type 7 climber that backs down to the start is given a fresh forward path,
					// just as one reaching the end is.
					if(!die && moveSpeed < 0 && pathPercent < 0.01f)
					{
						int ranNO = Random.Range(1,3);
						path = Main.main.queueAndLocus.locuses[ranNO];
						for(int i = 0; i < path.Length; i++)
						{
							path[i] = new Vector3(path[i].x,-8,path[i].z);
						}
						moveSpeed = 0.0015f;
						pathPercent = 0;
						playTime = 0;
						insectState = INSECT_STATE.GO;
					}
					if(playTime > maxTime)
					{
						StopTextures();
						playTime = 0;
						pauseClimb();
					}
					else
					{
						// startClimb draws acc from -0.001 to 0.0001. For example, moveSpeed
						// 0.0015 with acc -0.001 moves 50 * 0.0005 = 0.025 of the path per second.
						pathPercent += Time.deltaTime * 50 * (moveSpeed+acc);
						switch(insectState)
						{
						case INSECT_STATE.GO:
							transform.LookAt(iTween.PointOnPath(path,pathPercent));
							break;
						case INSECT_STATE.BACK:
							transform.LookAt(iTween.PointOnPath(path,pathPercent));
							transform.Rotate(Vector3.up,180);
							break;
						}
					}
					break;
				}
			}
			else if(insectState == INSECT_STATE.CLEAR)
			{
				playTime += Time.deltaTime;
				iTween.PutOnPath(gameObject,path,pathPercent);
				// AccelerateTemp sets moveSpeed to 0.015 here, which is 0.9 of the path per second
				// until QuitAll runs.
				pathPercent += Time.deltaTime * 60 * moveSpeed;
				transform.LookAt(iTween.PointOnPath(path,pathPercent));
			}
		}
	}
	
	//爬坡昆虫暂停一段时间后继续
	void pauseClimb()
	{
		// Each species waits for a while and then resumes through startClimb, either directly or
		// via backClimb.
		switch(type)
		{
		case 5:
			switch(profession)
			{
			case 0:
				insectState = INSECT_STATE.STOP;
				Invoke("startClimb",1f);
				break;
			}
			break;
		case 6:
			switch(profession)
			{
			case 0:
				acc2 = 0;
				acc = 0;
				moveSpeed = 0;
				// A type 6 climber whose back-slide leg just timed out goes straight back to
				// climbing instead of pausing again.
				if(insectState == INSECT_STATE.BACK)
				{
					startClimb();
				}
				else
				{
					insectState = INSECT_STATE.STOP;
					PlayAnim(6,13,0.1f);
					float ra = Random.Range(0.0f,1.0f);
					// Half the time the beetle backs down for a while before it climbs on.
					if(ra < 0.5f)
					{
						Invoke("backClimb",0.8f);
					}
					else
					{
						Invoke("startClimb",0.8f);
					}
				}
				break;
			}
			break;
		case 7:
			playTime = 0;
			switch(profession)
			{
			case 0:
				insectState = INSECT_STATE.STOP;
				float ra0 = Random.Range(0.0f,1.0f);
				// Picks one of two idle animations; the second also plays a sound and waits 1 s
				// instead of 0.8 s.
				if(ra0 > 0.5f)
				{
					PlayAnim(13,20,0.1f);
					Invoke("startClimb",0.8f);
				}
				else
				{
					PlayAnim(21,30,0.1f);
					if(Main.main.soundManager != null)
						Main.main.soundManager.PlayShuiPao();
					Invoke("startClimb",1f);
				}
				break;
			default:
				insectState = INSECT_STATE.STOP;
				float ra1 = Random.Range(0.0f,1.0f);
				if(ra1 > 0.5f)
				{
					PlayAnim(0,7,0.1f);
					Invoke("startClimb",0.8f);
				}	
				else
				{
					PlayAnim(0,9,0.1f);
					if(Main.main.soundManager != null)
						Main.main.soundManager.PlayShuiPao();
					Invoke("startClimb",1f);
				}
				break;
			}
			break;
		}
		
		
	}
	
	//甲虫需要后退攀爬
	void backClimb()
	{
		// Pending Invokes can fire after AccelerateTemp has set CLEAR; this guard stops them from
		// restarting the climb.
		if(insectState == INSECT_STATE.CLEAR)
			return;
		insectState = INSECT_STATE.BACK;
		StopTextures();
		moveSpeed = -0.0002f;
		acc = 0;
		acc2 = 0;
		playTime = 0;
		maxTime = 1;
		// The 1.2 s frame repeat slows the animation while the insect slides back.
		PlayAnim(0,5,1.2f);
		Invoke("startClimb",1.9f);
	}
	
	//爬坡继续
	void startClimb()
	{
		if(insectState == INSECT_STATE.CLEAR)
			return;
		switch(type)
		{
		case 5:
			switch(profession)
			{
			case 0:
				insectState = INSECT_STATE.GO;
				maxTime = 3.2f;
				playTime = 0;
				break;
			}
		break;
		case 6:
			switch(profession)
			{
			case 0:
				insectState = INSECT_STATE.GO;
				moveSpeed = 0.0015f;
				maxTime = Random.Range(1f,2.5f);
				
				acc2 = 0;
				acc = 0.0001f;
				StopTextures();
				playTime = 0;
				PlayAnim(0,5,0.2f);
				break;
			}
			break;
		case 7:
			maxTime = Random.Range(1.5f,3f);
			// Mostly negative, so type 7 usually slows along each leg.
			acc = Random.Range(-0.001f,0.0001f);
			float r = Random.Range(0f,1f);
			// About one leg in five walks backward.
			if(r<0.2f)
			{
				insectState = INSECT_STATE.BACK;
				moveSpeed = -0.0015f;
			}
			else
			{
				insectState = INSECT_STATE.GO;
				moveSpeed = 0.0015f;
			}
			
			StopTextures();
			playTime = 0;
			switch(profession)
			{
			case 0:
				PlayAnim(0,12,0.2f);
				break;
			default:
				PlayAnim(0,10,0.2f);
				break;
			}
			break;
		}	
	}
	
	//获得左右两侧飞出的昆虫位置
	Vector3 getPosition()
	{
		// 0 is the top edge with x from -180 to 179; 1 and 2 are the left and right edges with z
		// from -60 to 129.
		int ran = Random.Range(0,3);
		int x = 0;
		int z = 0;
		switch(ran)
		{
		case 0:
			x = Random.Range(-180,180);
			z = 130;
			break;
		case 1:
			x = -180;
			z = Random.Range(-60,130);
			break;
		case 2:
			x = 180;
			z = Random.Range(-60,130);
			break;
		}

		return new Vector3(x,scale*0.1f,z);
	}
	
	//获得飞出屏幕的位置
	Vector3 getPosition(Vector3 point)
	{
		int x = 0;
		int z = 0;
		// Any point with a negative x goes to the top-left corner; all others go to the top-right
		// corner.
		if(point.x < 0)
		{
			x = -180;
			z = 130;
		}
		else if(point.x >= 0)
		{
			x = 180;
			z = 130;
		}
		return new Vector3(x,scale*0.1f,z);
	}
	
	//获得特殊昆虫飞出屏幕的位置
	Vector3 getMemberPosition(Vector3 point)
	{
		int x = 0;
		int z = 0;
		// Picks the corner of the point's quadrant. For example, (50, y, -20) gives (180, y,
		// -130). A point with x exactly 0 and z below 0 matches no branch, so x and z stay 0.
		if(point.x <= 0 && point.z>=0)
		{
			x = -180;
			z = 130;
		}
		else if(point.x < 0 && point.z < 0)
		{
			x = -180;
			z = -130;
		}
		else if(point.x >= 0 && point.z > 0)
		{
			x = 180;
			z = 130;
		}
		else if(point.x > 0 && point.z <= 0)
		{
			x = 180;
			z = -130;
		}
		
		return new Vector3(x,scale*0.1f,z);
	}
	
	//获得转动的角度
	int getAngle()
	{
		int angle = 0;
		// Above 20 the angle's size is at least 10 with a random sign. For example, 45 gives -45
		// to -11 or 10 to 44. Otherwise 5 gives -5 to 4.
		if(maxAngle > 20)
		{
			float choice = Random.Range(0.0f,1.0f);
			if(choice > 0.5)
				angle = Random.Range(-maxAngle,-10);
			else
				angle = Random.Range(10,maxAngle);
		}
		else
			angle = Random.Range(-maxAngle, maxAngle);
		return angle;
	}
	
	//改变昆虫飞行状态的动作，只能在飞行下切换
	void FlyAnim(int firstF, int endF, float speed, float Mtime, int angle, float repeatTime)
	{
		insectState = INSECT_STATE.GO;
		//获得最大转动角度以及实际所需转过的角度
		maxAngle = angle;
		turnAngle = getAngle();
		float ra = Random.Range(0.0f,1.0f);
		// Only 40% of flights also turn; the others keep their heading.
		if(ra < 0.4f)
		{
			iTween.RotateAdd(gameObject,iTween.Hash("amount",Vector3.up * turnAngle,"x",0,"z",0,"time",Mtime,"easetype",iTween.EaseType.easeInOutSine));
		}
		//飞行最大时间，实际动作时间
		maxTime = Mtime;
		playTime = 0;
		acc = 0;
		// This sets the forward speed for UpdatePerFrame's translate. A speed of 0 still moves the
		// insect at 30 units/s.
		moveSpeed = speed;
		//播放动画纹理
		PlayAnim(firstF,endF,repeatTime);
	}
	
	//队伍昆虫飞行到屏幕边缘，飞行主角的操作
	void FlyMemberQuit()
	{
		// AccelerateMember has already switched the insect to NewSingle. CLEAR skips the
		// turn-back, and moveSpeed 3 gives (1 + 3) * 30 = 120 units/s.
		insectState = INSECT_STATE.CLEAR;
		maxTime = 2;
		playTime = 0;
		moveSpeed = 3;
	}
	
	//特殊昆虫飞行到屏幕边缘
	void FlySingleQuit()
	{
		insectState = INSECT_STATE.CLEAR;
		// Flies in 1 s to the top corner on the insect's own side, then QuitAll runs.
		Vector3[] quitPath = new Vector3[2];
		quitPath[0] = transform.position;
		quitPath[1] = getPosition(quitPath[0]);
		iTween.MoveTo(gameObject,iTween.Hash("path",quitPath,"orienttopath",true,"time",1f,"oncomplete","QuitAll"));
	}
	
	//改变昆虫加速的状态
	void AccAnim(float Mtime, float toAcc)
	{
		// In the ACC state, UpdatePerFrame adds acc to moveSpeed every frame for Mtime seconds.
		insectState = INSECT_STATE.ACC;
		acc = toAcc;
		maxTime = Mtime;
		playTime = 0;
		switch(type)
		{
		// Type 4 keeps cycling frames 0 to 5 every 0.1 s. Other types cancel the cycling, so the
		// current frame stays fixed while they accelerate.
		case 4:		//蝴蝶比较特殊，大翅膀，在加速的时候需要减慢翅膀鼓动的速度
			PlayAnim(0,5,0.1f);
			break;
		default:
			CancelInvoke("changeTextures");
			break;
		}
	}
	
	//改变昆虫静止的状态
	void StopAnim(int firstF, int endF, float Mtime, float repeatTime)
	{
		insectState = INSECT_STATE.STOP;
		//止动时间，实际动作时间
		maxTime = Mtime;
		playTime = 0;
		acc = 0;
		// Not a full stop: (1 - 0.9) * 30 leaves a 3 unit/s creep.
		moveSpeed = -0.9f;
		PlayAnim(firstF,endF,repeatTime);
	}
	
	//改变昆虫转动的状态
	void TurnAnim(int firstF, int endF, float Mtime, int angle,int frame ,float frameTime)
	{
		insectState = INSECT_STATE.TURN;
		//转动时间，实际动作时间
		maxTime = Mtime;
		playTime = 0;
		maxAngle = angle;
		acc = 0;
		//获得转动的角度
		turnAngle = getAngle();
		iTween.RotateAdd(gameObject,iTween.Hash("amount",Vector3.up * turnAngle,"time",Mtime,"easetype",iTween.EaseType.easeInOutSine));
		// Negative turns play the same range shifted by frame. For example, BeeWarMove's 6 to 10
		// with frame 5 becomes 11 to 15. moveSpeed is left as it was.
		if(turnAngle>0)
			PlayAnim(firstF,endF,frameTime);
		else
			PlayAnim(firstF + frame,endF + frame,frameTime);
	}
	
	//飘虫动作
	IEnumerator PiaoMove()
	{
		// 40% fly for 1.6 s, 30% fly for 1.5 s, 10% stop for 0.5 s and 20% turn.
		float ra = Random.Range(0.0f,1.0f);
		if(ra < 0.4f)
		{
			moveSpeed = speedBackup;
			FlyAnim(0,5,moveSpeed,1.6f,5,0.2f);
		}
		else if(ra >= 0.4f && ra < 0.7f)
		{
			moveSpeed = speedBackup;
			FlyAnim(0,5,moveSpeed,1.5f,5,0.2f);
		}
		else if(ra >= 0.7f && ra < 0.8f)
		{
			StopAnim(0,5,0.5f,0.1f);
			// The wait only delays the end of the coroutine. UpdatePerFrame picks the next action
			// when the 0.5 s runs out.
			yield return new WaitForSeconds(1);
		}
		else if(ra >= 0.8f)
		{
			TurnAnim(0,5,0.5f,45,0,0.1f);
		}
		yield return null;
	}
	
	//天牛动画
	IEnumerator TLMove()
	{

		float ra = Random.Range(0.0f,1.0f);
		if(ra < 0.6f)
		{
			moveSpeed = speedBackup;
			FlyAnim(0,5,moveSpeed,1.2f,5,0.2f);
		}
		else if(ra >= 0.6f && ra < 0.8)
		{

			// Stop-and-dash only happens in the central area (|x| < 130, -80 < z < 80); elsewhere
			// the insect makes a short 0.5 s flight.
			if(transform.position.x < 130 && transform.position.x > -130 && transform.position.z > -80 && transform.position.z < 80)
			{
				StopAnim(0,5,1.2f,0.05f);
				yield return new WaitForSeconds(1.2f);
				float t = Random.Range(0.5f,1.0f);
				// After the pause, accelerates for 0.5 to 1 s with 0.1 added to moveSpeed every
				// frame.
				AccAnim(t,0.1f);
			}
			else
				FlyAnim(0,5,0,0.5f,5,0.2f);
		}
		else if(ra >= 0.8f)
		{
			TurnAnim(0,5,0.5f,45,0,0.1f);
		}
	}
		
	//大甲虫动画
	IEnumerator DJXMove()
	{
		float ra = Random.Range(0.0f,1.0f);
		if(ra < 0.4f)
		{
			moveSpeed = speedBackup;
			FlyAnim(0,5,moveSpeed,1.6f,5,0.2f);
		}
		else if(ra >= 0.4f && ra < 0.7)
		{
			moveSpeed = speedBackup;
			FlyAnim(6,10,moveSpeed,1.5f,5,0.2f);
		}
		else if(ra >= 0.7f && ra < 0.8f)
		{
			StopAnim(6,10,0.5f,0.1f);
			yield return new WaitForSeconds(1);
			
		}
		else if(ra >= 0.8f)
		{
			TurnAnim(0,5,0.5f,45,0,0.1f);
		}
		yield return null;
	}
		
	//蝶飞的动画
	IEnumerator ButterflyMove()
	{
		// 30% of the time this is a normal flight chosen by profession; otherwise it is a faster
		// flight with quicker wingbeats. maxAngle 20 gives turns of -20 to 19.
		if(Random.Range(0.0f,1.0f) < 0.3)
		{
			switch(profession)
			{
			case 0:
				FlyAnim(0,5,speedBackup,1.2f,20,0.2f);
				break;
			case 1:
				FlyAnim(0,5,speedBackup,1.2f,20,0.2f);
				break;
			case 4:
				FlyAnim(0,5,speedBackup,1.2f,20,0.2f);
				break;
			default:
				FlyAnim(6,14,speedBackup,1.6f,20,0.2f);
				break;
			}
			
		}
		else
		{
			FlyAnim(0,5,speedBackup + 0.7f,1.2f,20,0.1f);
		}
		
		yield return null;
	}
	
	//甲虫动画
	IEnumerator XieziMove()
	{
		float ra = Random.Range(0.0f,1.0f);
		if(ra < 0.6f)
		{
			moveSpeed = speedBackup;
			FlyAnim(0,5,moveSpeed,1.2f,5,0.2f);
		}
		else if(ra >= 0.6f && ra < 0.8)
		{
			
			// Uses the same central-area test and stop, then dash, as TLMove.
			if(transform.position.x < 130 && transform.position.x > -130 && transform.position.z > -80 && transform.position.z < 80)
			{
				StopAnim(0,5,1.2f,0.05f);
				yield return new WaitForSeconds(1.2f);
				float t = Random.Range(0.5f,1.0f);
				AccAnim(t,0.1f);
			}
			else
				FlyAnim(0,5,0,0.5f,5,0.2f);
		}
		else if(ra >= 0.8f)
		{
			TurnAnim(0,5,0.5f,45,0,0.1f);
		}
	}
	
	//飞蚂蚁动画
	IEnumerator MaoWarMove()
	{
		float ra = Random.Range(0.0f,1.0f);
		if(ra < 0.6f)
		{
			moveSpeed = speedBackup;
			FlyAnim(0,5,moveSpeed,1.2f,5,0.2f);
		}
		else if(ra >= 0.6f && ra < 0.8)
		{
			
			if(transform.position.x < 130 && transform.position.x > -130 && transform.position.z > -80 && transform.position.z < 80)
			{
				StopAnim(0,5,1f,0.05f);
				yield return new WaitForSeconds(1f);
				float t = Random.Range(0.5f,1.0f);
				// A smaller per-frame boost than TLMove uses.
				AccAnim(t,0.05f);
			}
			else
				FlyAnim(0,5,0,0.5f,5,0.2f);
		}
		else if(ra >= 0.8f)
		{
			TurnAnim(0,5,0.5f,45,0,0.1f);
		}
	}
	
	//飞蚂蚁动画
	IEnumerator MaoMagicMove()
	{
		float ra = Random.Range(0.0f,1.0f);
		if(ra < 0.6f)
		{
			FlyAnim(0,5,speedBackup,1.2f,5,0.2f);
		}
		else if(ra >= 0.6f && ra < 0.8)
		{
			if(transform.position.x < 130 && transform.position.x > -130 && transform.position.z > -80 && transform.position.z < 80)
			{
				// This stop uses its own frame range, 6 to 16.
				StopAnim(6,16,1.1f,0.05f);
				yield return new WaitForSeconds(1.1f);
				float t = Random.Range(0.5f,1.0f);
				AccAnim(t,0.05f);
			}
			else
				FlyAnim(0,5,speedBackup,0.5f,5,0.2f);
		}
		else if(ra >= 0.8f)
		{
			TurnAnim(0,5,0.5f,45,0,0.1f);
		}
	}
	
	//蜜蜂动画普通
	IEnumerator BeeNormalMove()
	{
		// 70% fly, 20% stop and dash in the centre, 10% turn.
		float ra = Random.Range(0.0f,1.0f);
		if(ra < 0.7f)
		{
			FlyAnim(0,5,speedBackup,1.2f,5,0.2f);
		}
		else if(ra >= 0.7f && ra < 0.9)
		{
			if(transform.position.x < 130 && transform.position.x > -130 && transform.position.z > -80 && transform.position.z < 80)
			{
				StopAnim(0,5,1f,0.05f);
				yield return new WaitForSeconds(1f);
				float t = Random.Range(0.5f,1.0f);
				AccAnim(t,0.1f);
			}
			else
				FlyAnim(0,5,speedBackup,0.5f,5,0.2f);
		}
		else if(ra >= 0.9f)
		{
			TurnAnim(0,5,0.7f,45,0,0.1f);
		}
		yield return null;
	}
	
	//蜜蜂动画财富
	IEnumerator BeeWealthMove()
	{
		float ra = Random.Range(0.0f,1.0f);
		if(ra < 0.7f)
		{
			moveSpeed = speedBackup;
			FlyAnim(0,5,speedBackup,1.2f,5,0.2f);
		}
		else if(ra >= 0.7f && ra < 0.9)
		{
			if(transform.position.x < 130 && transform.position.x > -130 && transform.position.z > -80 && transform.position.z < 80)
			{
				// Same split as BeeNormalMove, but the stop uses frames 6 to 10 and the edge
				// flight lasts 0.6 s.
				StopAnim(6,10,1f,0.05f);
				yield return new WaitForSeconds(1f);
				float t = Random.Range(0.5f,1.0f);
				AccAnim(t,0.1f);
			}
			else
				FlyAnim(0,5,speedBackup,0.6f,5,0.2f);
		}
		else if(ra >= 0.9f)
		{
			TurnAnim(0,5,0.7f,45,0,0.1f);
		}
		yield return null;
	}
	
	//蜜蜂战斗
	void BeeWarMove()
	{
		// Called directly rather than as a coroutine: 80% fly for 1 s, 20% turn with the shifted
		// frame ranges.
		float ra = Random.Range(0.0f,1.0f);
		if(ra < 0.8f)
		{
			FlyAnim(0,5,speedBackup,1,5,0.2f);
		}
		else if(ra >= 0.8f)
		{
			TurnAnim(6,10,0.6f,45,5,0.2f);
		}
	}
	
	//蜜蜂魔法
	IEnumerator BeeMagicMove()
	{
		float ra = Random.Range(0.0f,1.0f);
		if(ra < 0.7f)
		{
			FlyAnim(0,5,speedBackup,1,5,0.2f);
		}
		else if(ra >= 0.7f && ra < 0.9)
		{
			if(transform.position.x < 130 && transform.position.x > -130 && transform.position.z > -80 && transform.position.z < 80)
			{
				StopAnim(6,10,0.5f,0.05f);
				yield return new WaitForSeconds(0.5f);
				float t = Random.Range(0.5f,1.0f);
				// Uses the largest per-frame boost of all the movement routines.
				AccAnim(t,0.2f);
			}
			else
				FlyAnim(0,5,speedBackup,1,5,0.2f);
		}
		else if(ra >= 0.9f)
		{
			TurnAnim(0,5,0.6f,45,0,0.2f);
		}
	}
	
	//动作动画的切换
	void PlayAnim(int firstF,int endF,float repeatTime)
	{
		// Cancelling first ensures only one frame cycle runs at a time. The delay of 0 shows
		// firstF at once.
		CancelInvoke("changeTextures");
		curFrame = firstF;
		startFrame = firstF;
		endFrame = endF;
		InvokeRepeating("changeTextures",0,repeatTime);
	}
	
	//暂停动画
	public void StopTextures()
	{
		CancelInvoke("changeTextures");
	}
		
	//改变材质贴图，播放动画
	protected override void changeTextures()
	{
		if(Main.main == null)
			return;
		if(insectTexs != null)
			gameObject.renderer.material.mainTexture = insectTexs[type,profession,curFrame];
		if(Main.main.gameState != Main.STATE.Fight)
			return;
		// For example, the range 0 to 5 plays 0, 1, 2, 3, 4, 5, 0, and so on.
		curFrame ++;
		if(curFrame > endFrame)
			curFrame = startFrame;
	}
	
	//队伍昆虫加速飞去
	public void AccelerateMember()
	{
		// Only member-like insects are affected. The switch to NewSingle lets the translate branch
		// carry them off, and die keeps edge contact from restarting them.
		if(memberType == MEMBER_TYPE.NewMember || memberType == MEMBER_TYPE.Member || memberType == MEMBER_TYPE.Sequential)
		{
			memberType = MEMBER_TYPE.NewSingle;
			die = true;
			FlyMemberQuit();
			Invoke("QuitAll",2);
		}
	}
	
	//爬坡昆虫加速
	public void AccelerateTemp()
	{
		if(memberType == MEMBER_TYPE.NewSingle)
		{
			die = true;
			FlySingleQuit();
		}
		else if(memberType == MEMBER_TYPE.Climb)
		{
			die = true;
			insectState = INSECT_STATE.CLEAR;
			moveSpeed = 0.015f;
			playTime = 0;
			maxTime = 0;
			acc = 0;
			acc2 = 0;
			Invoke("QuitAll",1);
		}
		else if(memberType == MEMBER_TYPE.NewMember || memberType == MEMBER_TYPE.Member || memberType == MEMBER_TYPE.Sequential)
		{
			memberType = MEMBER_TYPE.NewSingle;
			// bOneLife is set before the flight off screen.
			bOneLife = true;
			die = true;
			FlySingleQuit();
		}
	}
	
	//昆虫销毁的善后工作
	void QuitAll()
	{
		bDonotMakeCoins = true;
		Attacked(0);
		// Puts back the base scale that the pulse tween was changing, then stops frame cycling and
		// tweens.
		transform.localScale = new Vector3(scale,1,scale);
		StopTextures();
		iTween.Stop(gameObject);
	}
	
	//获得进入的随机大小
	void setScale()
	{
		pulseScale = 0;
		r = Random.Range(0f,1f);
		// 50% gives scale - 2, 20% scale - 4, 20% scale + 2 and 10% scale + 4. For example, scale
		// 10 gives 8, 6, 12 or 14.
		if(r<0.5)
			pulseScale = scale - 2;
		else if(r>=0.5 && r<0.7)
			pulseScale = scale - 4;
		else if(r>=0.7 && r<0.9)
			pulseScale = scale + 2;
		else if(r>=0.9)
			pulseScale = scale + 4;
	}
	
	//压入物仓栈
	protected override void PushStack()
	{
		// Stops frame cycling once the object is on the newInsect stack.
		Main.main.objectsStacks.PushStack(ObjectsStacks.STACKTYPE.newInsect,gameObject);
		StopTextures();
	}
	
	public void PauseItween()
	{
		// Only free-flying insects have their tweens paused; other modes are left unchanged.
		if(memberType == MEMBER_TYPE.NewSingle)
		{
			iTween.Pause(gameObject);
		}
	}
	
	public void ResumeItween()
	{
		if(memberType == MEMBER_TYPE.NewSingle)
		{
			iTween.Resume(gameObject);
		}
	}
}
