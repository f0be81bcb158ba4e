/*
 * A laser that turns toward its target at height -4. It cycles five frames of texture set 5 every
 * 0.1 seconds and grows over 1.5 seconds before destroying itself. Each insect it touches that is
 * not already attacked or lined gets a bet through the gold manager.
 */
using UnityEngine;

public class Lazer : MonoBehaviour {
	private int valueNum;
	private int texsNO;
	private Material childM;
	public void Init (Vector3 target,int nValueNum) {
		
		// Caps the bet value at 99, so an input of 150 bets 99.
		valueNum = nValueNum>99?99:nValueNum;
		InvokeRepeating("Anim",0,0.1f);
		childM = transform.GetChild(0).renderer.material;
		transform.LookAt(new Vector3(target.x,-4,target.z));
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.one,"time",1.5f,"oncomplete","Die"));
	}
	private void OnTriggerEnter (Collider cCollision) {
		if (cCollision.gameObject.tag=="Insect"){
			InsectBase insect = cCollision.GetComponent<InsectBase>();
			if (insect.bAttacked||insect.bLined) return;
			Main.main.goldManager.Bet(valueNum,insect,true);
		}
	}
	private void Anim(){
		if (Main.main==null) return;
		childM.mainTexture = Main.main.texturesManager.multiTexs[5][texsNO];
		if (texsNO==4) texsNO = 0;
		else texsNO ++;
	}
	private void Die () {
		Destroy(gameObject);
	}
}
