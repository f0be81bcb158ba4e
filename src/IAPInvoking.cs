/*
 * Each purchase button opens the cover, sets GameInfo.ifbuy, starts the icon playing and asks
 * IAPManager for coin pack "1" to "8". Update closes the cover and stops the icon once
 * GameInfo.ifbuy is cleared elsewhere.
 */
using UnityEngine;
		
public class IAPInvoking: MonoBehaviour
{
	private bool ifopen = false;
	public Transform coverbg;
	public TexturePlay tubiao;
	public void purchaseOne()
	{
		OpenCoverBg();
		IAPManager.buyCoin("1");
	}
	public void purchaseTwo()
	{
		OpenCoverBg();
		IAPManager.buyCoin("2");
	}
	public void purchaseThree()
	{
		OpenCoverBg();
		IAPManager.buyCoin("3");
	}
	public void purchaseFour()
	{
		OpenCoverBg();
		IAPManager.buyCoin("4");
	}
	public void purchaseFive()
	{
		OpenCoverBg();
		IAPManager.buyCoin("5");
	}
	public void purchaseSix()
	{
		OpenCoverBg();
		IAPManager.buyCoin("6");
	}
	public void purchaseSeven()
	{
		OpenCoverBg();
		IAPManager.buyCoin("7");
	}
	public void purchaseEight()
	{
		OpenCoverBg();
		IAPManager.buyCoin("8");
	}
	void Update()
	{
		// ifopen limits this to covers opened here, so the cover is not rescaled every frame while
		// no purchase is pending.
		if(!GameInfo.ifbuy && ifopen)
		{
			tubiao.ifplay = GameInfo.ifbuy;
			coverbg.localScale = new Vector3(0f,0f,0f);
			ifopen = false;
		}
	}
	void OpenCoverBg()
	{
		ifopen = true;
		coverbg.localScale = new Vector3(1f,1f,1f);
		GameInfo.ifbuy = true;
		tubiao.ifplay = GameInfo.ifbuy;
	}
}
