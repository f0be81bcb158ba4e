/*
 * Pauses the game, then after ten seconds fades out over one second and resumes fighting.
 */
using UnityEngine;

public class NoMoney : MonoBehaviour
{
	void Start()
	{
		Main.main.gameState = Main.STATE.Pause;
		iTween.FadeTo( gameObject,iTween.Hash("alpha",0,"time",1,"delay",10,"oncomplete","Die"));
	}
	
	void Die ()
	{
		Main.main.gameState = Main.STATE.Fight;
		Destroy( gameObject );
	}
}
