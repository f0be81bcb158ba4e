/*
 * Pause menu: Start darkens the screen and pauses the game. Resume undoes both, then fades the
 * dialog before destroying it and unloading unused assets.
 */
using UnityEngine;
using System.Collections;

public class PauseDialog : MonoBehaviour
{	
	IEnumerator Start ()
	{
		MainGUI.blackCover.active = true;
		Main.main.gameState = Main.STATE.Pause;
		yield return new WaitForSeconds(0.15f);
		// After a short wait, the buttons for disabled music or sound switch their texture group
		// to show the off state.
		if(!GameInfo.memberInfo.musicState)
			transform.Find("music").SendMessage("SwitchTexGroup");
		
		if(!GameInfo.memberInfo.soundState)
			transform.Find("sound").SendMessage("SwitchTexGroup");
	}
	
	void Resume()
	{
		MainGUI.blackCover.active = false;
		Main.main.gameState = Main.STATE.Fight;
		iTween.FadeTo( gameObject,iTween.Hash("alpha",0,"time",0.2f,"oncomplete","Die"));
	}
	
	void Die ()
	{
		Destroy( gameObject );
		Resources.UnloadUnusedAssets();
	}
	
	void SwitchSound()
	{	
		GameInfo.memberInfo.soundState = !GameInfo.memberInfo.soundState;
	}
	
	void SwitchMusic()
	{	
		GameInfo.memberInfo.musicState = !GameInfo.memberInfo.musicState;
		
		if(Main.main.soundManager != null)
		{
			// Disabling the AudioSource component stops the music; when it is enabled again, Play
			// restarts it.
			Main.main.soundManager.audioMusic.enabled = !Main.main.soundManager.audioMusic.enabled;
			if( Main.main.soundManager.audioMusic.enabled )
				Main.main.soundManager.audioMusic.Play ();
		}
		
	}
}
