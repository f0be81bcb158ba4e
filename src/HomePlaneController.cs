/*
 * Fills the home panel's lists from GameInfo.memberInfo. BringInRankPanel opens the rank panel
 * only when a first score exists, then builds one row per stored score. InitRankTime builds the
 * same rows from the time entries, with ss appended to each value. Awake hides lock overlays for
 * owned illustrations and picks the lock or unlock icon for each prize.
 */
using UnityEngine;

public class HomePlaneController : MonoBehaviour {

	public UIPanelManager layer1PanelManager;
	
	public UIScrollList rankScrollList;
	public GameObject rankItem;
	public Texture2D[] totalTexts;
	public Texture2D[] goldTexts;
	public string ss;
	public UIScrollList tujianScrollList;
	public UIScrollList achScrollList;

	/// <summary>
	/// GameCenter.gcInit runs first in every case; the panel stays closed when there is no member
	/// data or the first score string is empty.
	/// </summary>
	void BringInRankPanel()
	{
		GameCenter.gcInit();
		if ( GameInfo.memberInfo == null )
		{
			return;
		}
		if ( GameInfo.memberInfo.rankScore[0].Length <= 0 )
		{
			return;
		}
		layer1PanelManager.BringIn ("rankPanel");
		InitRankScore ();
	}
	
	void InitRankScore()
	{
		rankScrollList.ClearList(true);
		if ( GameInfo.memberInfo != null )
		{
			// Rows stop at the first empty entry, so scores are expected to be packed from index
			// 0. totalTexts needs a texture for each filled entry, and every row from index 2 on
			// shares goldTexts[2].
			for(int i=0;i<GameInfo.memberInfo.rankScore.Length;i++){
				if(GameInfo.memberInfo.rankScore[i].Length<1){
					break;
				}
				UIListItemContainer container = (UIListItemContainer)rankScrollList.CreateItem(rankItem);
				container.transform.FindChild("no").renderer.material.mainTexture = totalTexts[i];
				if(i<2){
					container.transform.FindChild("gold").renderer.material.mainTexture = goldTexts[i];
				}else{
					container.transform.FindChild("gold").renderer.material.mainTexture = goldTexts[2];
				}
				container.transform.FindChild("total").GetComponent<SpriteText>().Text = GameInfo.memberInfo.rankScore[i];
				container.transform.FindChild("date").GetComponent<SpriteText>().Text = GameInfo.memberInfo.rankScoreDate[i];
			}
		}
	}
	void InitRankTime()
	{
		rankScrollList.ClearList(true);
		if ( GameInfo.memberInfo != null )
		{
			for(int i=0;i<GameInfo.memberInfo.rankTime.Length;i++){
				if(GameInfo.memberInfo.rankTime[i].Length<1){
					break;
				}
				UIListItemContainer container = (UIListItemContainer)rankScrollList.CreateItem(rankItem);
				container.transform.FindChild("no").renderer.material.mainTexture = totalTexts[i];
				if(i<2){
					container.transform.FindChild("gold").renderer.material.mainTexture = goldTexts[i];
				}else{
					container.transform.FindChild("gold").renderer.material.mainTexture = goldTexts[2];
				}
				container.transform.FindChild("total").GetComponent<SpriteText>().Text = GameInfo.memberInfo.rankTime[i] + ss;
				container.transform.FindChild("date").GetComponent<SpriteText>().Text = GameInfo.memberInfo.rankTimeDate[i];
			}
		}
	}
	
	void Awake(){
		if(GameInfo.memberInfo != null){
			// The first N children of tujianScrollList match the N owned illustrations; scaling x
			// and y to 0 hides their lock.
			for(int i=0;i<GameInfo.memberInfo.illustrations.Count;i++){
				tujianScrollList.transform.GetChild(i).FindChild("lock").localScale = new Vector3(0,0,1);
			}	
			for(int i=0;i<GameInfo.memberInfo.prizes.Count;i++){
				Prize prize = GameInfo.memberInfo.prizes[i];
				if(prize.have){
					// Prize i is matched to children named bug{i}lock and bug{i}unlock under the
					// first child; hiding one of the pair leaves the other visible.
					achScrollList.transform.GetChild(0).FindChild("bug"+i+"lock").localScale = new Vector3(0,0,1);
				}else{
					achScrollList.transform.GetChild(0).FindChild("bug"+i+"unlock").localScale = new Vector3(0,0,1);
				}
			}
		}
	}
}
