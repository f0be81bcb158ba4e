/*
 * Adds fade animations to six buttons and toggles them. Start appends a 4-second fade toward alpha
 * 0 to one transition entry of each button, and instant 0.6 grey tints to others. setNormal,
 * repeated every 8 seconds from time 0, alternately shows and enables the buttons, then hides and
 * disables them.
 */
using UnityEngine;

public class fadeDirectionButton : MonoBehaviour {
	public UIButton[] fadeBtns;
	EZTransition trans;
	AnimParams settings;
	int count = 0;
	void  Start ()
	{
		InvokeRepeating("setNormal",0,8);	
		// fadeBtns must hold at least six buttons. The fade goes on Transitions[0].list[2], and
		// the grey tints go on entries 0 and 1 of Transitions 1 and 2.
		for(int j=0;j<6;j++){
			fadeBtns[j].controlIsEnabled = false;
			trans = fadeBtns[j].Transitions[0].list[2];	
			settings = trans.AddElement(EZAnimation.ANIM_TYPE.FadeMaterial);
			settings.delay = 0;
			settings.duration = 4;
			settings.mode = EZAnimation.ANIM_MODE.FromTo;
			settings.color.r = 0.5f;
			settings.color.b = 0.5f;
			settings.color.g = 0.5f;
			settings.color2.r = 0.5f;
			settings.color2.b = 0.5f;
			settings.color2.g = 0.5f;
			settings.color.a = 255;
			settings.color2.a = 0;
			settings.easing = EZAnimation.EASING_TYPE.QuarticOutIn;
		}
		
		for(int i=0;i<6;i++){
			for(int j=1;j<3;j++){
				for(int m=0;m<2;m++){
					trans = fadeBtns[i].Transitions[j].list[m];		
					settings = trans.AddElement(EZAnimation.ANIM_TYPE.FadeMaterial);
					settings.delay = 0;
					settings.duration = 0;
					settings.mode = EZAnimation.ANIM_MODE.To;
					settings.color.r = 0.6f;
					settings.color.b = 0.6f;
					settings.color.g = 0.6f;
					settings.color.a = 255;
					settings.easing = EZAnimation.EASING_TYPE.Linear;
				}
			}
		}
	}
	void setNormal(){
		// The first call, at time 0, shows the buttons; the call 8 seconds later hides them.
		if(count == 0){
			for(int i=0;i<6;i++){
				fadeBtns[i].Hide(false);
				fadeBtns[i].controlIsEnabled = true;
			}
			count = 1;
		}else{
			for(int i=0;i<6;i++){
				fadeBtns[i].Hide(true);
				fadeBtns[i].controlIsEnabled = false;
			}
			count = 0;
		}
	}
}
