/*
 * Times and switches the bonus small-game mode. Once help is off and bAllowed is false, Update
 * counts smallGameTime down from 120 seconds. At zero, in the Fight state, it sets bAllowed and
 * spawns a special insect. GoSmallGames pauses insect tweens, brings the smallGames camera forward
 * and sets the SmallGame state; GoOn restores the battle camera, the Fight state and the tweens.
 * GoIAP swaps cameras to show an IAP panel on platforms other than Android.
 */
using UnityEngine;

// small game main game control
public class SmallGamesManager : MonoBehaviour
{
    public bool bAllowed;
    public float smallGameTime;
    private GameObject smallGames;

    void Start()
    {
        ResetSmallGames();
        smallGames = GameObject.Find("smallGames");
    }

    // Update is called once per frame
    void Update()
    {
        if (Main.main == null) return;

        // While bAllowed is true the timer stays stopped until ResetSmallGames runs.
        if (bAllowed || Main.main.helpState >= 0) return; // not available until to help off

        if (smallGameTime > 0)
        {
            smallGameTime -= Time.deltaTime;
        }
        else if (Main.main.gameState == Main.STATE.Fight)
        {
            // This is set before spawning so the next frame does not spawn a second insect.
            bAllowed = true; // avoid spawn one if in small game
            CreateSpecialInsect();
        }
    }

	void CreateSpecialInsect()
    {
	    // When fps.second is at least 183, no special insect appears; the timer is re-armed to 120
	    // seconds instead.
	    if(GameObject.Find("insectsLocus").
	    GetComponent<InsectsLocus>().fps.second >= 183)
	    {
            ResetSmallGames();
	        return; 
	    }
	    
        // Type 4, profession 4, scale 60 and speed -0.6.
        Main.main.insectsManager.InitSpecialInsect(4, 4, 60, -0.6f);
    }

    public void ResetSmallGames() // wait until : bAllowed must be false
    {
        bAllowed = false;
        smallGameTime = 120;
    }
    
    // -------------------------------------------------
    private void CreatTmpCamera()
    {
        Instantiate(Resources.Load("Prefabs/battleTmpCamera"));
    }
    
    private void GoOn()
    {
        // Swapping the tags back makes Camera.main return battleCamera again.
        GameObject.Find("battleCamera").tag = "MainCamera";
        smallGames.tag = "Camera";
        smallGames.camera.depth = -2;
        Destroy(GameObject.Find("pauseDialog(Clone)"));
        
	    // With the IAP panel open, only the tabs are closed and the timer is kept; otherwise the
	    // timer restarts and the battle music returns.
	    if (GameObject.Find("IAPPanel")) 
	    {
        	smallGames.transform.Find("TabPanelManager").SendMessage("CloseAll");
        }
	    else 
	    {
            ResetSmallGames();
	    	Main.main.soundManager.SwitchBattleBG();
	    }
	    
        Main.main.gameState = Main.STATE.Fight;
        MainGUI.blackCover.active = false;
        
        foreach (GameObject one in GameObject.FindGameObjectsWithTag("Insect"))
        {
            one.GetComponent<SingleInsect>().ResumeItween();
        }
    }
    
    private void GoIAP()
    {
    	if(Main.main.gameState == Main.STATE.SmallGame) return; // no IAP during small game
    
        Destroy(GameObject.Find("noMoney(Clone)"));
        
	    if(Application.platform == RuntimePlatform.Android)
        {        
            Main.main.gameState = Main.STATE.Fight; // go android IAP
            GameObject.Find("GameInfo").SendMessage("GoToYoumi");
        }
        else // web show IAP
	    {
	        if(GameObject.Find("IAPPanel")) 
	        {
                GoOn(); // quit IAP
            }
            else // if no IAP
            { 
            	// Camera.main is still the battle camera here, and retagging it lets smallGames
            	// become the main camera.
            	Camera.main.tag = "Camera";
               
            	smallGames.tag = "MainCamera";
            	smallGames.camera.depth = 0;
            	
            	Main.main.gameState = Main.STATE.Pause;

            	smallGames.transform.Find("TabPanelManager").SendMessage("OpenIAPPanel");
            }
        }
    }

    public void GoSmallGames(int score, int nType, int nProfession)
    {	
	    if(Main.main.soundManager != null)
	    {
	        Main.main.soundManager.SwitchSmallGameBG();
	    }
	    
	    smallGames.camera.depth = 0;
	    smallGames.transform.Find("TabPanelManager").
          SendMessage("OpenRoulette", new int[] {score, Random.Range(0, 5), nType, nProfession});
        Main.main.gameState = Main.STATE.SmallGame;
        MainGUI.blackCover.active = true;
        
        foreach (GameObject one in GameObject.FindGameObjectsWithTag("Insect"))
        {
            SingleInsect script = one.GetComponent<SingleInsect>();   
            if(script != null)
            script.PauseItween();
        }
    }
}
