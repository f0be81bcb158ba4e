/*
 * Shows the spider's weapon cost and twice that cost as digits, by offsetting a vertical
 * digit-strip texture. Tens digits are hidden when a number is below 10. The display fades in
 * while growing, holds for 1.5 seconds, fades out and destroys itself. Any open tips panel fades
 * at the same time.
 */
using UnityEngine;

public class HelpShowGetting : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Spider spider = Main.main.spiders[0].GetComponent<Spider>();
		if (spider.curWeaponCost>9){
			transform.Find("helpGettingNum0").renderer.enabled = true;
			// Each digit step is a tenth of the texture. A cost of 37 gives a tens offset of
			// 37/10/10f = 0.3 and a units offset of 0.7; the doubled 74 gives 0.7 and 0.4.
			transform.Find("helpGettingNum0").renderer.material.mainTextureOffset = new Vector2(0,spider.curWeaponCost/10/10f);
		}
		else transform.Find("helpGettingNum0").renderer.enabled = false;
		transform.Find("helpGettingNum1").renderer.material.mainTextureOffset = new Vector2(0,spider.curWeaponCost%10/10f);
		if (2*spider.curWeaponCost>9){
			transform.Find("helpGettingNum2").renderer.enabled = true;
			transform.Find("helpGettingNum2").renderer.material.mainTextureOffset = new Vector2(0,2*spider.curWeaponCost/10/10f);
		}
		else transform.Find("helpGettingNum2").renderer.enabled = false;
		transform.Find("helpGettingNum3").renderer.material.mainTextureOffset = new Vector2(0,2*spider.curWeaponCost%10/10f);
		if (GameObject.Find("helpTipsPanel(Clone)")) iTween.FadeTo(GameObject.Find("helpTipsPanel(Clone)"),0,0.5f);
		iTween.FadeTo(gameObject,iTween.Hash("alpha",1,"oncomplete","FadeOut"));
		iTween.ScaleTo(gameObject,new Vector3(1.6f,1,1.7f),1);
	}
	private void FadeOut () {
		iTween.FadeTo(gameObject,iTween.Hash("alpha",0,"delay",1.5f,"oncomplete","Die"));
	}
	private void Die () {
		Destroy(gameObject);
	}
}
