using UnityEngine;

/// <summary>
/// Battle scene root: holds the shared managers through the static Main.main and sets up level
/// objects, help, music, honors and timed ads.
/// </summary>
public class Main : MonoBehaviour
{
    public const int WEAPONS_TYPES_NUM = 4;         // weapon types: laser / net / gun / boom
    public const int WEAPONS_TEXS_NUM  = 8;         // weapon textures
    public const int INSECTS_TYPES_NUM = 9;             // insects      type
    public const int INSECTS_PROFESSIONS_NUM = 5;       // insects sp   profession
	public const int INSECTS_TEXS_NUM  = 32;            // insects texs
	
    public int[] goldPoiltScore = new int[] { 150, 300, 400, 600, 1000 };
	public bool bSuperWeapon;                // temp helping for double screen effect: click showing stars
	public int helpState; 		             // help states: -1 normal
	public int helpStateCount;
    public int curSpider;                    // current spider: color weapon
	public int nextHonor;                    // next honor: dynamic show lock and texture
	public int currentLevel;
	private int coinsValue;                    // once 500-1000 coins only
	
	// MANAGERS --------------------------
	public GoldManager goldManager;
	public TexturesManager texturesManager;
	public SoundManager soundManager;
	public QueueAndLocus queueAndLocus;          // all queues and locuses
	public ObjectsStacks objectsStacks;          // all basic objects stacks
	public GameUtils gameUtils;                  // tools to tools
	public TinyGUIStrings tinyGUIStrings;        // refresh gold and honor
	public InsectsManager insectsManager;        // climb move or even special insects
	
	public Transform[] spiders;					 // store in main
    public Transform[] platforms;             // spider platform
	public GameObject goldBoxTips;            // new task stars
	public Transform goldPoilt;
	
	public enum STATE
	{
	    Pause,
		Fight,
		SmallGame,
	}
	
	public STATE gameState = STATE.Fight; // running state
	public static int XMAX;               // x limit for insect moving
	public static int ZMAX;               // z limit for insect moving
    public static Main main;
	

    // ------------------------------------------
    void Awake()
    {
        // Clears the previous scene's singletons before rebuilding them, so nothing from the
        // earlier load is reused.
        SetAllNull();
        Resources.UnloadUnusedAssets();
     	main = this;
       	// Movement limits grow with the aspect ratio; e.g. aspect 1.5 gives XMAX 225 and ZMAX 150.
       	XMAX = (int)(150 * GameInfo.aspect);
       	ZMAX = (int)(100 * GameInfo.aspect);
     	currentLevel = GameInfo.memberInfo.selectScene + 1;

        goldManager     = new GoldManager();
        texturesManager = new TexturesManager ();
        soundManager    = new SoundManager ();
        queueAndLocus   = new QueueAndLocus ();
        gameUtils       = new GameUtils ();
        tinyGUIStrings  = new TinyGUIStrings ();
        // These scene objects must exist under these exact names, or Awake throws.
        objectsStacks   = GameObject.Find("objectsStacks").GetComponent<ObjectsStacks>();
        insectsManager  = GameObject.Find("insectsManager").GetComponent<InsectsManager>();
        GameObject.Find("smallGamesManager").SendMessage("ResetSmallGames");

        CreateMainGameObjects();
    }

    void Start()
    {
        CreateHelp();
        SetMusic();
        SetCurPrize();
        // Shows an ad every 40 s; each one is hidden 20 s later, so ads are visible about half the
        // time.
        InvokeRepeating("ShowRegularUmobAds", 0, 40);
    }
    
	void ShowRegularUmobAds()
	{
		DIY_Plugins.showUmobADs();
    
       	// The System.Timers callback runs on a worker thread, not the Unity main thread, and a new
       	// timer is made on each call.
       	System.Timers.Timer timer = new System.Timers.Timer();
     	timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
        timer.Interval = 20000;// 20 s later
        timer.Enabled = true;
        timer.AutoReset = false;
	}
	
	void OnTimedEvent(System.Object sender,  System.Timers.ElapsedEventArgs e)
	{
        DIY_Plugins.hideUmobADs();
    }
    
    // must at start
    private void CreateMainGameObjects()
    {
        GameObject.Find("Parent").transform.localScale = new Vector3(GameInfo.aspect, 1, 1);

        spiders = new Transform[4];
	    spiders[0] = GameObject.Find("mainSpider").transform;
    }

    public void CreateLevelGameOjbects() // after game state  1 started
    {
        if (currentLevel == 3)
        {
            // Platforms and clone spiders sit mirrored at plus and minus 133 times the aspect,
            // seats 1 and 3 facing each other.
            float fXParam = 133 * GameInfo.aspect;
            platforms = new Transform[2];
            platforms[0] = ((GameObject)Instantiate(Resources.Load("Prefabs/platform"),new Vector3(-fXParam, 20, 0), Quaternion.Euler(0, 90, 0))).transform;
            platforms[1] = ((GameObject)Instantiate(Resources.Load("Prefabs/platform"),new Vector3(fXParam,  20, 0), Quaternion.Euler(0, -90, 0))).transform;

            CloneASpider(1, new Vector3(-fXParam, 28, 0));
            CloneASpider(3, new Vector3(fXParam, 28, 0));
            Instantiate(Resources.Load("Prefabs/fall"));
        }
    }

    // --------------------------------------------
    private void CreateHelp()
    {
        if (GameObject.Find("help(Clone)"))
        	return;

        // The first visit shows the tutorial; level objects are then created later, after help
        // ends, not here.
        if(GameInfo.memberInfo.tutorialState) // true: first time enter into this battleScene to prompt tutorial info
        {	
            GameInfo.memberInfo.tutorialState = false;
            Instantiate(Resources.Load("Prefabs/help")); // increments helpState after destroying
        }
        else
        {
         	helpState = -1;
            CreateLevelGameOjbects(); // unnecessary helps
        } 
    }

    // musicState: true music; false sound ------------------
    private void SetMusic()
    {
        if(GameInfo.memberInfo.musicState) {
             main.soundManager.audioMusic.Play();
        } else {
             main.soundManager.audioMusic.enabled = false;
        }
    }

    // ------------------------------------------------
    public void SetCurPrize()
    {
	    // Shows the first honor not yet earned out of the 8 prizes.
	    for(int i = 0; i < 8; i++)
    	{  	         
            if(GameInfo.memberInfo.prizes[i].have == false)
     	    {    
       	        if(main.texturesManager != null) 
       		    	GameObject.Find("honor").renderer.material.mainTexture = texturesManager.honors[i];
       	    
       	        nextHonor = i;  
	 	        break;
     		}
    	}
    	
        // With the last prize earned, nextHonor becomes 8 and the honor panel is hidden.
        if(GameInfo.memberInfo.prizes[7].have == true)
        {
            if(GameObject.Find("honorPanel"))
            {
                nextHonor = 8;
                GameObject.Find("honorPanel").SetActiveRecursively(false);
            }
        }
    }

    public void CreateNewTask()
    {
        GameObject clone = (GameObject)Instantiate(Resources.Load("Prefabs/taskPanel"));
        clone.GetComponent<TaskPanel>().Init(19, 0, 0);
    }

	public void CreateGoldBox()
    {
        GameObject clone = (GameObject)Instantiate(Resources.Load("Prefabs/goldBox"));
		clone.GetComponent<GoldBox>().boxType = 0;
		clone.GetComponent<GoldBox>().coinValue = coinsValue; 
    }
	
	// information to player not to attack one goldBoxTips: 500-1000 coins once only
	public void createGoldBoxTip(int nValue)
    {
        // Only one gold box tip at a time; its value is kept for the next CreateGoldBox.
        if (GameObject.Find("GoldBoxTips(Clone)"))
        	return;
        	
        goldBoxTips = (GameObject)Instantiate(Resources.Load("Prefabs/GoldBoxTips"));
        coinsValue = nValue;
    }
	
	// events in the game screen to inform player
	public void createGoldPoilt()
	{
	    goldPoilt = ((GameObject)Instantiate(Resources.Load("Prefabs/goldPoilt"))).transform;
	    goldPoilt.GetComponent<GoldPoilt>().poiltType = 0; // only 0 for now
	}
	
    public void CloneASpider(int nSeatNO, Vector3 vPos)
    {
        // seatNO must be from 1 to 3, since spiders has 4 slots and slot 0 is the main spider used
        // as the template.
        spiders[nSeatNO] = ((GameObject)Instantiate(Resources.Load("Prefabs/spider"))).transform;
        spiders[nSeatNO].renderer.material.color = new Color(1, 1, 1, 0.5f);
        spiders[nSeatNO].position = vPos;
        spiders[nSeatNO].rotation = Quaternion.Euler(0, nSeatNO * 90, 0);

        spiders[nSeatNO].GetComponent<Spider>().CloneSpider(spiders[0].GetComponent<Spider>());
        spiders[nSeatNO].GetComponent<Spider>().seatNO = nSeatNO;
    }

	// release textures and sounds --------------------
	private void SetBigResNull()
	{
	    texturesManager = null;
	    soundManager = null;
	}
	
	// clear all singles for new loading
	private void SetAllNull()
	{
	    texturesManager = null;
	    soundManager = null;
	    goldManager = null;
	    queueAndLocus = null;
	    gameUtils = null;
	    tinyGUIStrings = null;
	    main = null;
	}
	
    public void GoMenu()
    {
        gameState = STATE.Pause;
        // Only textures and sound are dropped here; the next scene's Awake clears the rest.
        SetBigResNull();

        GameInfo.memberInfo.toScene = 2; // menu
        Application.LoadLevel(1);
    }
}
