/*
 * Runs a roulette mini-game. ToNumber receives an int array, shakes the title, fades the
 * backgrounds, counts up nums[0], brings in the wheel, fills the eight scale labels and reveals
 * the play button. PlayGame picks a target segment from nums[1], computes the score and starts
 * ShowRotate, which spins the wheel with an ease-in. OnComplete, reached through iTween's callback
 * or early through StopGame, eases the wheel onto the segment. ShowRotateComplete then starts
 * InitGame, which shrinks the wheel away and reports the score to tpm through SmallGameOver. nums,
 * target and score carry state between these steps, so PlayGame must come after ToNumber.
 */
using UnityEngine;
using System.Collections;

public class SpiderAI : MonoBehaviour {
	public AudioSource lunpanchuxian;
	public AudioSource lunpanzhuandong;
	
	public GameObject rotate;
	public GameObject bg;
	public GameObject bgcover;
	public GameObject name;
	public GameObject guangquan;
	
	public TabPanelManager tpm;
	/// <summary>
	/// Number of equal segments on the wheel. The stopping angle uses 360/count in integer
	/// division, so count must be non-zero; for example, 8 gives 45 degrees.
	/// </summary>
	public int count;
	public UIButton play;
	public UIButton stop;
	public GameObject info;
	public SpriteText jichufenzhi;
	public SpriteText kedu0;
	public SpriteText kedu1;
	public SpriteText kedu2;
	public SpriteText kedu3;
	public SpriteText kedu4;
	public SpriteText kedu5;
	public SpriteText kedu6;
	public SpriteText kedu7;
	
	//0分，80，120
	//1副本，150，200
	//2副本，200，250
	//3副本，300，400
	//4副本，500，600
	public int time = 4;
	/// <summary>
	/// Rows are picked by GameInfo.memberInfo.selectScene and columns by segment; each row feeds
	/// kedu0..kedu7 and the score multiplier. Column 2 is 0 in every row, and columns 3 and 6, 4
	/// and 7, and 0 and 5 hold equal values within each row.
	/// </summary>
	public int[][] keduzhi = new int[][]{
		new int[]{80 ,120,	0,	40,  60 ,80,40,60},
		new int[]{150,200,	0,	50 ,100,150,50,100,},
		new int[]{200,250,	0,	100,150,200,100,150},
		new int[]{300,400,	0,	100,200,300,100,200},
		new int[]{500,600,	0,	150,250,500,150,250}
	};
	
	private int num;
	private int[] nums;
	/// <summary>
	/// Segment index the wheel stops on, used as a column of keduzhi.
	/// </summary>
	private int target;
	private int score;
	
	/// <summary>
	/// Does nothing when memberInfo is null. Each label counts up from 0 over 2.5 s, which matches
	/// the wait in PunchShow before play appears.
	/// </summary>
	void InitKeDuZhi()
	{
		if(GameInfo.memberInfo!=null)
		{
			Setkedu0(keduzhi[GameInfo.memberInfo.selectScene][0],2.5f);
			Setkedu1(keduzhi[GameInfo.memberInfo.selectScene][1],2.5f);
			Setkedu2(keduzhi[GameInfo.memberInfo.selectScene][2],2.5f);
			Setkedu3(keduzhi[GameInfo.memberInfo.selectScene][3],2.5f);
			Setkedu4(keduzhi[GameInfo.memberInfo.selectScene][4],2.5f);
			Setkedu5(keduzhi[GameInfo.memberInfo.selectScene][5],2.5f);
			Setkedu6(keduzhi[GameInfo.memberInfo.selectScene][6],2.5f);
			Setkedu7(keduzhi[GameInfo.memberInfo.selectScene][7],2.5f);
		}
	}
	
	/// <summary>
	/// nums[0] is the base multiplier shown in jichufenzhi, and nums[1] later chooses the target in
	/// PlayGame.
	/// </summary>
	public void ToNumber(int[] nums)
	{	
		this.nums = nums;
		
		ShowName();
		
		StartCoroutine(PunchShow());
	}
	
	/// <summary>
	/// The cover starts fully transparent so that it fades in over one second.
	/// </summary>
	void ShowCoverBg()
	{
		bgcover.renderer.material.color = new Color(0.5f,0.5f,0.5f, 0.0f);
		bgcover.renderer.enabled = true;
		iTween.ColorTo(bgcover, iTween.Hash("NamedColorValue",iTween.NamedValueColor._Color ,"color",new Color(0.5f,0.5f,0.5f,1f),"time",1));
	}
	
	/// <summary>
	/// Makes bg opaque under the cover, then fades bgcover out over two seconds to reveal bg.
	/// </summary>
	void HideBg()
	{
		bg.renderer.enabled = true;
		bg.renderer.material.color = new Color(0.5f,0.5f,0.5f, 1f);
		iTween.ColorTo(bgcover, iTween.Hash("NamedColorValue",iTween.NamedValueColor._Color ,"color",new Color(0.5f,0.5f,0.5f,0f),"time",2));
	}
	
	void ShowName()
	{
		iTween.MoveTo(name, iTween.Hash("position",new Vector3 (0,0,-0.1f), "time", 0.3f,"easetype",iTween.EaseType.spring));
	}
	
	void MoveName()
	{
		iTween.MoveTo(name, iTween.Hash("position",new Vector3 (0,180,-0.1f), "time", 0.5f,"easetype",iTween.EaseType.spring));
		iTween.ScaleTo(name, iTween.Hash("scale",new Vector3 (0.5f,0.5f,1f), "time", 0.5f,"easetype",iTween.EaseType.spring));
	}
	
	void ShowRoulette()
	{
		lunpanchuxian.Play();
		// -1800 degrees is five full turns, eased out over three seconds.
		iTween.RotateTo(rotate,iTween.Hash("rotation", new Vector3(0,0,-1800), "time", 3.0f,"easetype",iTween.EaseType.easeOutQuart));
		iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3 (-105,3,-0.2f), "time", 2,"easetype",iTween.EaseType.spring));
		iTween.MoveTo(rotate, iTween.Hash("position",new Vector3 (-105,3,-0.1f), "time", 2,"easetype",iTween.EaseType.spring));
		
		iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3 (1f, 1f, 1f), "time", 2,"easetype",iTween.EaseType.spring));
		iTween.ScaleTo(rotate, iTween.Hash("scale",new Vector3 (1f, 1f,1f), "time", 2,"easetype",iTween.EaseType.spring));
	}
	IEnumerator PunchShow()
	{
		if(Main.main.soundManager != null)
		{
			Main.main.soundManager.PlayBomb();
		}
		// 30 shakes of 0.05 s each take about 1.5 s.
		int punchNum = 30;
		while(punchNum > 0)
		{
			// Integer arguments select the int overload, so the offsets are whole numbers from -8
			// to 7.
			float x = Random.Range(-8, 8);
			float y = Random.Range(-8, 8);
			name.transform.position = new Vector3(x, y, -1.0f);
			yield return new WaitForSeconds(0.05f);
			name.transform.position = new Vector3(0.0f, 0.0f, -1.0f);
			punchNum--;
		}
		ShowCoverBg();
		yield return new WaitForSeconds(1.0f);
		HideBg();
		yield return new WaitForSeconds(0.5f);
		MoveName();
		yield return new WaitForSeconds(1.0f);
		
		// Counts the base number up from 1 to nums[0] in 0.3 s.
		NumberShow(nums[0],0.3f);
		info.transform.localScale = new Vector3(50,50,1);
		ShowRoulette();
		InitKeDuZhi();
		
		// Waits out the 2.5 s label count-up before showing play.
		yield return new WaitForSeconds(2.5f);
		play.Hide(false);
		play.controlIsEnabled = false;
		play.controlIsEnabled = true;
		stop.Hide(true);
	}
	
	void PlayGame()
	{
		
		play.Hide(true);
		stop.Hide(false);
		stop.controlIsEnabled = false;
		stop.controlIsEnabled = true;
		// Without memberInfo, target and score keep their earlier values.
		if(GameInfo.memberInfo != null)
		{
			// Target 2 lands on column 2, which is 0 in every row, so this outcome scores 0.
			if(nums[1] == 0 ) //卵
			{
				target = 2;
				score = 0;
			}else if(nums[1] == 1)
			{
				//毛虫
				if(Random.value>0.5)
				{
					target = 3;
				}else
				{
					target = 6;
				}
				
			}else if(nums[1] == 2)
			{
				//蝴蝶
				if(Random.value>0.5)
				{
					target = 4;
				}else
				{
					target = 7;
				}
			}else if(nums[1] == 3)
			{
				//毛虫
				if(Random.value>0.5)
				{
					target = 0;
				}else
				{
					target = 5;
				}
				
			}else if(nums[1] == 4)
			{
				//小龙虾
				target = 1;
			}
			// Each pair of candidate segments holds the same value, so the coin flips change only
			// where the wheel stops. Example: nums[0] 2, selectScene 1 and target 3 give 2 * 50 =
			// 100. A nums[1] outside 0..4 keeps the previous target.
			score = nums[0] * keduzhi[GameInfo.memberInfo.selectScene][target];
		}
		
		
		num = nums[1];
		StartCoroutine(ShowRotate());
	}
	
	IEnumerator ShowRotate()
	{
		// -3600 degrees is ten turns over three seconds with an ease-in, after which iTween calls
		// OnComplete on this object.
		iTween.RotateTo(gameObject, iTween.Hash("rotation",new Vector3(0,0,-3600), "time", 3.0f,"easetype",iTween.EaseType.easeInQuart,
			"oncomplete","OnComplete"));
		iTween.RotateTo(rotate,iTween.Hash("rotation",new Vector3(0,0,1800), "time", 3.0f,"easetype",iTween.EaseType.easeInQuart));
		yield return new WaitForSeconds(1.0f);
		// After one second, the ring pulses its alpha back and forth until OnComplete stops it.
		iTween.ColorTo(guangquan, iTween.Hash("NamedColorValue",iTween.NamedValueColor._Color ,
			"color",new Color(0.5f,0.5f,0.5f,1f),"time",0.5f,"looptype",iTween.LoopType.pingPong));
	}
	void OnComplete()
	{
		// Stop is disabled so the slowdown cannot be triggered twice.
		stop.controlIsEnabled = false;
		// Stops past the ten turns at the target: with count 8 and target 3, 360/8 = 45, so the
		// wheel rests at -3600 - 135 = -3735 degrees.
		iTween.RotateTo(gameObject, iTween.Hash("rotation",new Vector3(0,0, -3600 - target * (360/count)), "time", time-3,"easetype",iTween.EaseType.easeOutQuart,
			"oncomplete","ShowRotateComplete"));
		// The inner wheel eases out with the wheel, over time-3, one second with the default time of 4.
		iTween.RotateTo(rotate,iTween.Hash("rotation",new Vector3(0,0,1800), "time", time-3,"easetype",iTween.EaseType.easeOutQuart));
		
		// The ping-pong loop is stopped first so that the one-shot fade controls the ring's
		// colour.
		iTween.Stop(guangquan);
		guangquan.renderer.material.color = new Color(0.5f,0.5f,0.5f,1f);
		iTween.ColorTo(guangquan, iTween.Hash("NamedColorValue",iTween.NamedValueColor._Color ,
			"color",new Color(0.5f,0.5f,0.5f,0f),"time",3,"easetype",iTween.EaseType.easeInQuart));
	}
	
	void ShowRotateComplete()
	{
		
		lunpanzhuandong.Play();
		StartCoroutine(InitGame());
	}
	
	IEnumerator InitGame()
	{
		// Leaves the result on screen for two seconds before the teardown.
		yield return new WaitForSeconds(2.0f);
		info.transform.localScale = new Vector3(0,0,1);
		
		// Snaps the rotation back to zero, because the next spin's targets are absolute angles.
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
		guangquan.renderer.material.color = new Color(0.5f,0.5f,0.5f,0);
		// Ends leftover tweens on the wheel and the ring so they do not fight the exit moves.
		iTween.Stop(gameObject);
		iTween.Stop(guangquan);
		
		play.Hide(true);
		stop.Hide(true);
		//重新播放出现音效
		lunpanchuxian.Play();
		iTween.RotateTo(rotate,iTween.Hash("rotation",new Vector3(0,0,-1800), "time", 3.0f,"easetype",iTween.EaseType.easeOutQuart));
		iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3 (365,270,-1), "time", 3,"easetype",iTween.EaseType.spring));
		iTween.MoveTo(rotate, iTween.Hash("position",new Vector3 (365,270,-0.1f), "time", 3,"easetype",iTween.EaseType.spring));
		iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3 (0f, 0f, 0f), "time", 3,"easetype",iTween.EaseType.spring));
		iTween.ScaleTo(rotate, iTween.Hash("scale",new Vector3 (0f, 0f,0f), "time", 3,"easetype",iTween.EaseType.spring));
		iTween.MoveTo(name, iTween.Hash("position",new Vector3 (0,300,-0.1f), "time", 0.5f,"easetype",iTween.EaseType.spring));
		iTween.ScaleTo(name, iTween.Hash("scale",new Vector3 (1f,1f,1f), "time", 0.5f,"easetype",iTween.EaseType.spring));
		iTween.ColorTo(bg, iTween.Hash("NamedColorValue",iTween.NamedValueColor._Color ,"color",new Color(0.5f,0.5f,0.5f,0f),"time",3));
		// A win is reported at once; a zero score is reported only after the three-second exit
		// animation.
		if(score>0)
		{
			tpm.SendMessage("SmallGameOver",score);
		}else
		{
			yield return new WaitForSeconds(3.0f);
			tpm.SendMessage("SmallGameOver",score);
		}
	}
	
	/// <summary>
	/// Cuts the ease-in short and starts the slowdown from the current angle, so the wheel still
	/// ends on the target.
	/// </summary>
	void StopGame()
	{
		stop.controlIsEnabled = false;
		iTween.Stop(gameObject);
		OnComplete();
	}
	
	/// <summary>
	/// Animates jichufenzhi from 1 up to tonum.
	/// </summary>
	void NumberShow(int tonum,float time)
	{
		//设置数字
		int old = int.Parse(jichufenzhi.Text);
		iTween.ValueTo(gameObject, iTween.Hash("from",1,"to",tonum,"time",time,"onupdate","OnNumberUpdate"));
	}
	
	void OnNumberUpdate(int newValue)
	{
		jichufenzhi.Text = newValue.ToString();
	}
	
	/// <summary>
	/// Each SetkeduN and OnkeduNUpdate pair drives one label. iTween calls the handler by the name
	/// given in onupdate, so renaming a handler breaks that link.
	/// </summary>
	void Setkedu0(int tonum,float time)
	{
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",tonum,"time",time,"onupdate","Onkedu0Update"));
	}
	void Onkedu0Update(int newValue)
	{
		kedu0.Text = newValue.ToString();
	}
	
		void Setkedu1(int tonum,float time)
	{
		
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",tonum,"time",time,"onupdate","Onkedu1Update"));
	}
	void Onkedu1Update(int newValue)
	{
		kedu1.Text = newValue.ToString();
	}
		void Setkedu2(int tonum,float time)
	{
		
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",tonum,"time",time,"onupdate","Onkedu2Update"));
	}
	void Onkedu2Update(int newValue)
	{
		kedu2.Text = newValue.ToString();
	}
		void Setkedu3(int tonum,float time)
	{
		
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",tonum,"time",time,"onupdate","Onkedu3Update"));
	}
	void Onkedu3Update(int newValue)
	{
		kedu3.Text = newValue.ToString();
	}
		void Setkedu4(int tonum,float time)
	{
		
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",tonum,"time",time,"onupdate","Onkedu4Update"));
	}
	void Onkedu4Update(int newValue)
	{
		kedu4.Text = newValue.ToString();
	}
		void Setkedu5(int tonum,float time)
	{
		
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",tonum,"time",time,"onupdate","Onkedu5Update"));
	}
	void Onkedu5Update(int newValue)
	{
		kedu5.Text = newValue.ToString();
	}
		void Setkedu6(int tonum,float time)
	{
		
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",tonum,"time",time,"onupdate","Onkedu6Update"));
	}
	void Onkedu6Update(int newValue)
	{
		kedu6.Text = newValue.ToString();
	}
		void Setkedu7(int tonum,float time)
	{
		
		iTween.ValueTo(gameObject, iTween.Hash("from",0,"to",tonum,"time",time,"onupdate","Onkedu7Update"));
	}
	void Onkedu7Update(int newValue)
	{
		kedu7.Text = newValue.ToString();
	}
	
}
