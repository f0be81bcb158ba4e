/*
 * Opens the honour tips prefab only when the release lands on this object.
 */
using UnityEngine;

public class PopTips : MonoBehaviour 
{	
	void DoMouseDown()
	{		
		
	}
	
	void DoMouseUp()
	{
		if(MainGUI.hit.transform == transform)
		{
			GameObject.Find("guiFunctions").SendMessage("CreateUIPrefab","honorTipsP");
		}
	}
}
