/*
 * Routes panels for the mini-games. OpenRoulette shows the roulette panel and, one frame later,
 * hands the numbers to spider's ToNumber. SmallGameOver takes the result back: a positive award
 * opens the reward panel with the amount and plays gold sounds. Zero or less dismisses the panels
 * and sends GoOn to the object named smallGamesManager. Awake stretches three backgrounds
 * horizontally by GameInfo.aspect.
 */
using UnityEngine;
using System.Collections;

public class TabPanelManager : MonoBehaviour {

	public UIPanelManager uiManager;
	public UIPanelManager overManager;
	public GameObject spider;
	public Transform iapPanel;
	public Transform rouletteBg;
	public Transform rouletteCoverBg;
	public Transform coverbg;
	public TexturePlay tubiao;
	public GameObject insect;
	public GameObject jiangli;
	public GameObject yanhuaShowControll;

	void Awake()
	{
		iapPanel.localScale = new Vector3 (GameInfo.aspect, 1, 1);
		rouletteBg.localScale = new Vector3 (GameInfo.aspect, 1, 1);
		rouletteCoverBg.localScale = new Vector3 (GameInfo.aspect, 1, 1);
	}

	void SmallGameOver(int award)
	{
		if(award > 0)
		{
			OpenJiangliPanel(award);
			if(Main.main.soundManager != null)
			{
				Main.main.soundManager.PlayGoldSounds(award);
			}
		}
		else
		{
			uiManager.Dismiss();
			if(Main.main.soundManager != null)
			{
				Main.main.soundManager.PlayLittleGameOver();
			}
			GameObject.Find("smallGamesManager").SendMessage("GoOn");
		}
	}
	
	void OpenIAPPanel()
	{
		uiManager.BringIn("IAPPanel");
		
		// coverbg is shown at full scale only when GameInfo.ifbuy is set, and tubiao.ifplay
		// mirrors the same flag.
		if(GameInfo.ifbuy)
		{
			tubiao.ifplay=GameInfo.ifbuy;
			coverbg.localScale = new Vector3(1, 1, 1);
		}else
		{
			tubiao.ifplay=GameInfo.ifbuy;
			coverbg.localScale = new Vector3(0, 0, 0);
		}
	}
	
	void CloseAll()
	{
		uiManager.Dismiss();
	}
	
	void OpenRoulette(int[] nums)
	{	
		// Reopening the roulette cancels a pending hand-off from an earlier call.
		StopAllCoroutines();
		StartCoroutine(IOpenRoulette(nums));
	}
	
	IEnumerator IOpenRoulette(int[] nums)
	{
		uiManager.BringIn("RoulettePanel");
		// A value that is not a yield instruction, here false, makes Unity resume on the next
		// frame, so ToNumber runs one frame after BringIn.
		yield return false;
		spider.SendMessage("ToNumber", nums);
	}
	
	void OpenJiangliPanel(int num)
	{
		StopCoroutine("IOpenJiangliPanel");
		StartCoroutine(IOpenJiangliPanel(num));
	}
	
	IEnumerator IOpenJiangliPanel(int num)
	{
		overManager.BringIn("JiangliPanel");
		jiangli.SendMessage("NumberShow", num);
		
		yield break;
	}
	
	void OpenYanhuaShow()
	{
		StopCoroutine("IOpenYanhuaShow");
		StartCoroutine(IOpenYanhuaShow());
	}
	
	IEnumerator IOpenYanhuaShow()
	{
		overManager.BringIn("YanhuaShowPanel");
		yanhuaShowControll.SendMessage("YanhuaShow");
		yield break;
	}
	
}
