/*
 * Shows introList on start; each changeStatus call flips it between hidden and shown, with status
 * true meaning the list is hidden.
 */
using UnityEngine;

public class CreditPlaneController : MonoBehaviour {
	bool status;
	public GameObject introList;
	public UIPanel creditPlane;
	// Use this for initialization
	void Start () {
		status = false;
		introList.SetActiveRecursively (true);
	}
	
	void changeStatus(){
		if(!status){
			introList.SetActiveRecursively (false);
			status = true;
		}else{
			introList.SetActiveRecursively (true);
			status = false;
		}
	}
}
