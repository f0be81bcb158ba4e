using UnityEngine;

public class ExitDialog : MonoBehaviour {
	
	GameObject tmpCamera;
	Camera tmpCamera2;
	Main.STATE lastState;
	
	// Use this for initialization
	void Start () {
		transform.Find("cover_bg").localScale *=  GameInfo.aspect;
		// A battle is paused; other screens show their own cover instead.
		if(GameObject.Find("battleCamera"))
		{
			lastState = Main.main.gameState;
			Main.main.gameState = Main.STATE.Pause;
		}
		else if(GameObject.Find("QuitCoverBg") != null)
		{
			GameObject.Find("QuitCoverBg").transform.GetChild(0).gameObject.active = true;
		}
		// This camera is used for raycasts on the dialog's buttons.
		tmpCamera = Instantiate(Resources.Load("Prefabs/battleTmpCamera")) as GameObject;
		tmpCamera2 = tmpCamera.camera;
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		
		Ray ray = tmpCamera2.ScreenPointToRay(Input.mousePosition);
			
		if(Input.GetMouseButtonDown(0))
		{
			// Shrinking on press gives feedback; release restores the fixed size, then acts only
			// if the pointer is still on the same button.
			if(transform.Find("yes").collider.Raycast(ray, out hit, 100))
			{
				transform.Find("yes").localScale *= 0.95f;
			}
			if(transform.Find("no").collider.Raycast(ray, out hit, 100))
			{
				transform.Find("no").localScale *= 0.95f;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			Vector3 final = new Vector3(36.875f,1,19.375f);
			transform.Find("yes").localScale = final;
			transform.Find("no").localScale = final;
			if(transform.Find("yes").collider.Raycast(ray, out hit, 100))
			{
				Exit();
			}
			if(transform.Find("no").collider.Raycast(ray, out hit, 100))
			{
				Resume();
			}
		}
	}
	
	void Resume()
	{
		iTween.FadeTo(gameObject,iTween.Hash("alpha",0,"time",0.5f,"oncomplete","Die"));
	}
	
	void Exit()
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Undoes what Start did, including giving the battle back the state it had, before the dialog is
	/// destroyed.
	/// </summary>
	void Die()
	{
		if(GameObject.Find("battleCamera"))
		{
			// A state that changed meanwhile (a round that ended) stands.
			if(Main.main.gameState == Main.STATE.Pause)
				Main.main.gameState = lastState;
		}
		else if(GameObject.Find("QuitCoverBg") != null)
		{
			GameObject.Find("QuitCoverBg").transform.GetChild(0).gameObject.active = false;
		}
		Destroy(tmpCamera);
		Destroy(gameObject);
	}
}
