/*
 * Keeps the player's profile in the static GameInfo.memberInfo and saves it to PlayerPrefs as
 * JSON. The profile is loaded or created with defaults in Awake, then saved every three seconds
 * and again on pause and quit. The other classes read and change that same profile. Also included
 * are a texture-frame animator, objects that remove themselves, a one-second frame timer, GUI
 * helpers reached through SendMessage, coin spawning that credits gold, a play log sent to a
 * server on the next launch, and static wrappers that call Java methods on the Android activity.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lives on a GameObject kept across scene loads, so its static profile and its repeating save
/// outlive each level change.
/// </summary>
public class GameInfo : MonoBehaviour
{
    /// <summary>
    /// 会员信息
    /// </summary>
    public static MemberInfoDto memberInfo;

    /// <summary>
    /// A 9 by 5 table of integers. It stays null until Awake fills it.
    /// </summary>
    public static int[,] INSECTS_AWARDS;    //  虫子奖励

    /// <summary>
    /// Eight gold thresholds in rising order. UpdatePrizes compares gold with
    /// prizesScore[Main.main.nextHonor] and stops once nextHonor reaches 8, so the index never
    /// passes the last entry.
    /// </summary>
    public static int[] prizesScore;        //  奖杯价值

    /// <summary>
    /// CloseIapCoverBg sets this to false.
    /// </summary>
    public static bool ifbuy;   //是否购买成功

    /// <summary>
    /// Alternates on each OnApplicationPause call. When true, the next call runs the
    /// going-to-background branch.
    /// </summary>
    public bool AppPause;

    /// <summary>
    /// 根据屏幕分辨率调整plane面片的大小
    /// </summary>
    public static float aspect = 1.0f;

    /// <summary>
    /// The order matters here. aspect is set before the Plane is scaled, and memberInfo is loaded
    /// or created before toScene is written.
    /// </summary>
    void Awake()
    {
        if (Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
        {
            // In a build the aspect ratio is divided by 1.5. For example, 1920x1080 gives 1.777 /
            // 1.5 ≈ 1.185. In the editor aspect keeps its default of 1.0.
            aspect = ((float)Screen.width / (float)Screen.height) / (1.5f);
        }
        // X is aspect * 300. That gives 355.5 for the 1920x1080 case and 300 in the editor. This
        // throws if no object named Plane exists.
        GameObject.Find("Plane").transform.localScale = new Vector3(aspect * 300, 1, 200);

        AppPause = true;

        DontDestroyOnLoad(gameObject);


        // Runs SaveData every 3 seconds, starting 3 seconds from now.
        InvokeRepeating("SaveData", 3, 3);

        INSECTS_AWARDS = new int[,]
        {
            {2,24,40,12,8},
            {2,18,5,10,12},
            {2,0,20,0,32},
            {2,0,18,0,6},
            {2,80,60,25,40},
            {3,0,8,15,0},
            {4,20,30,40,28},
            {5,0,0,10,12},
            {1,1,1,1,1}
        };

        prizesScore = new int[] { 1000, 2000, 5000, 10000, 50000, 100000, 300000, 500000 };

        // GetString returns an empty string when the key was never saved, and that sends control
        // to InitMemberInfo.
        string meStr = PlayerPrefs.GetString("MemberInfoDto");

        if (meStr != null && meStr.Length > 0)
        {
            // Restores the whole profile from the JSON written by SaveData, OnApplicationPause,
            // OnApplicationQuit or InitMemberInfo.
            memberInfo = JsonMapper.ToObject<MemberInfoDto>(meStr);
            Notifications nf = new Notifications();
            nf.getCoins();
        }
        else
        {
            Debug.Log("memberInfo");
            InitMemberInfo();
        }
        // Resets on every launch, whatever value was saved.
        memberInfo.toScene = 0;
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Starts polling points on Android only, once right away and then every 4 seconds.
            InvokeRepeating("CheckYoumiPoints", 0, 4);
        }
        // Loads scene index 2 as soon as this object starts. DontDestroyOnLoad keeps this object
        // alive through the load.
        Application.LoadLevel(2);


    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Opens the exit dialog only when none of the listed panels or the battle temp camera
            // are open.
            if (!GameObject.Find("battleTmpCamera(Clone)") && !GameObject.Find("IAPPanel") && !GameObject.Find("CreditPanel") && !GameObject.Find("SetupPanel"))
            {
                Instantiate(Resources.Load("Prefabs/exitDialog"));
            }

        }

        if (Input.GetKeyUp(KeyCode.Menu))
        {
            if (GameObject.Find("battleCamera"))
                GameObject.Find("guiFunctions").SendMessage("PausePlane");
        }

        // Caps gold every frame. For example, 499000 plus a purchase of 4200 gives 503200, which
        // is cut to 500000 on the next Update.
        if (memberInfo.gold > 500000)
        {
            memberInfo.gold = 500000;
        }
    }





    void GoToYoumi()
    {
        DIY_Plugins.ShowYoumiOffer();

    }

    /// <summary>
    /// Converts each external point into 5 gold. During battle it goes through MakeCoins so coins,
    /// sounds and prize checks happen. Otherwise the profile gold is credited directly.
    /// </summary>
    void CheckYoumiPoints()
    {
        int points = DIY_Plugins.GetYoumiPoint();
        if (points > 0)
        {
            DIY_Plugins.LogEvent("GetPointsSucceed");
            if (GameObject.Find("battleCamera"))
            {
                // Rate 0 makes MakeCoins use nBase as the total. For example, 3 points gives 15
                // gold.
                Main.main.gameUtils.MakeCoins(new Vector3(0, 40, 0), points * 5, 0, 0);
            }
            else
            {
                memberInfo.gold += points * 5;
            }
            // Spends exactly the points just credited, so the next poll does not count them again.
            DIY_Plugins.SpentYoumiPoints(points);
        }
    }


    void SaveData()
    {

        // Writes only after a profile exists. Before Awake has run there is nothing to save.
        if (memberInfo != null)
        {
            PlayerPrefs.SetString("MemberInfoDto", JsonMapper.ToJson(memberInfo));
            //检测数据
            string meStr = PlayerPrefs.GetString("MemberInfoDto");
        }
    }

    /// <summary>
    /// The method takes no pause flag, so it runs on both pause and resume. AppPause tells the two
    /// apart, and since Awake sets it to true, the first call is treated as the pause.
    /// </summary>
    void OnApplicationPause()
    {
        if (memberInfo != null)
        {
            // Saves unconditionally first, so the profile is stored on both the pause and the
            // resume call.
            PlayerPrefs.SetString("MemberInfoDto", JsonMapper.ToJson(memberInfo));
        }

        if (AppPause)
        {
            DIY_Plugins.OnEndFlurry();
            SaveData();
            Notifications nf = new Notifications();
            nf.setCoins();
            AppPause = false;
        }
        else
        {
            DIY_Plugins.OnStartFlurry();
            if (memberInfo != null)
            {
                Notifications nf = new Notifications();
                nf.getCoins();

                // Reports gold and playMinutes only on the resume branch, after the profile is
                // confirmed loaded.
                GameCenter.reportScore(memberInfo.gold, memberInfo.playMinutes);
                GameCenter.retrieveTopTenScores();
            }
            AppPause = true;
        }
    }

    /// <summary>
    /// Ends the session and calls setCoins before the final profile write.
    /// </summary>
    void OnApplicationQuit()
    {
        DIY_Plugins.OnEndFlurry();

        Notifications nf = new Notifications();
        nf.setCoins();
        if (memberInfo != null)
        {
            PlayerPrefs.SetString("MemberInfoDto", JsonMapper.ToJson(memberInfo));
        }
    }

    void GoGame()
    {
        // Both entry points load scene index 1 asynchronously. They differ only in the message
        // sent once it is loaded.
        StartCoroutine(IGoGame());
    }
    void GoMain()
    {
        StartCoroutine(IGoMain());
    }


    IEnumerator IGoGame()
    {
        AsyncOperation async = Application.LoadLevelAsync(1);
        yield return async;
        // Runs after the load completes, so LoadSceneController is looked up in the newly loaded
        // scene.
        GameObject.Find("LoadSceneController").SendMessage("GoGame");
    }

    IEnumerator IGoMain()
    {
        AsyncOperation async = Application.LoadLevelAsync(1);
        yield return async;
        GameObject.Find("LoadSceneController").SendMessage("GoMain");
    }


    /// <summary>
    /// Builds the default profile and saves it at once, so a first launch that ends before the
    /// 3-second save still leaves stored data.
    /// </summary>
    void InitMemberInfo()
    {
        memberInfo = new MemberInfoDto();
        memberInfo.soundState = true;
        memberInfo.musicState = true;

        memberInfo.informState = true;
        memberInfo.tutorialState = true;
        memberInfo.upgradeState = true;
        memberInfo.buyLevelState = true;

        //封装MEMBERINFO及设置系统默认数据
        memberInfo.name = "Player";
        memberInfo.selectScene = 0;
        memberInfo.toScene = 0;
        memberInfo.level = 0;
        memberInfo.gold = 500;
        // Start time in DateTime ticks, which are 100-nanosecond units.
        memberInfo.startTick = DateTime.Now.Ticks;
        memberInfo.totalMinutes = 10000;
        // Four ranking arrays of 10 slots each. Each slot starts as an empty string, not null.
        memberInfo.rankScoreDate = new string[10];
        memberInfo.rankScore = new string[10];
        memberInfo.rankTime = new string[10];
        memberInfo.rankTimeDate = new string[10];
        memberInfo.playMinutes = 0;
        for (int i = 0; i < 10; i++)
        {
            memberInfo.rankScoreDate[i] = string.Empty;
            memberInfo.rankScore[i] = string.Empty;
            memberInfo.rankTime[i] = string.Empty;
            memberInfo.rankTimeDate[i] = string.Empty;
        }

        List<Prize> Prizes = new List<Prize>();
        // Eight prizes, one for each entry of prizesScore.
        for (int j = 0; j < 8; j++)
        {
            Prize prize = new Prize();
            prize.name = "Prize" + j;
            prize.have = false;
            Prizes.Add(prize);
        }
        memberInfo.prizes = Prizes;

        string[] sceneNames = { "Corn", "Wheat", "Bean", "Potato", "Grape" };

        List<GameScene> scenes = new List<GameScene>();
        GameScene p1 = new GameScene();
        p1.name = sceneNames[0];
        p1.price = 0;
        // Only the first scene starts unlocked. Prices rise through 0, 2000, 5000, 10000 and
        // 20000, which gives ReturnUnlockScenesCount a result of 1 for a new profile.
        p1.have = true;
        p1.spiderMaxMultiple = 15;
        scenes.Add(p1);

        GameScene p2 = new GameScene();
        p2.name = sceneNames[1];
        p2.price = 2000;
        p2.have = false;
        p2.spiderMaxMultiple = 25;
        scenes.Add(p2);

        GameScene p3 = new GameScene();
        p3.name = sceneNames[2];
        p3.price = 5000;
        p3.have = false;
        p3.spiderMaxMultiple = 32;
        scenes.Add(p3);

        GameScene p4 = new GameScene();
        p4.name = sceneNames[3];
        p4.price = 10000;
        p4.have = false;
        p4.spiderMaxMultiple = 40;
        scenes.Add(p4);

        GameScene p5 = new GameScene();
        p5.name = sceneNames[4];
        p5.price = 20000;
        p5.have = false;
        p5.spiderMaxMultiple = 80;
        scenes.Add(p5);

        memberInfo.scenes = scenes;


        List<WeaponDto> weaponDtos = new List<WeaponDto>();
        WeaponDto wangdan = new WeaponDto();
        wangdan.name = "wangdan";
        wangdan.have = true;
        wangdan.level = 1;
        wangdan.maxlevel = 5;
        // Each weapon starts owned at level 1 of 5. price has 6 entries, while consume and speed
        // have 5.
        wangdan.price = new int[] { 0, 0, 800, 2000, 3000, 6000 };
        wangdan.consume = new int[] { 15, 30, 45, 60, 75 };
        wangdan.speed = new int[] { 1, 1, 1, 1, 1 };
        weaponDtos.Add(wangdan);

        WeaponDto sandan = new WeaponDto();
        sandan.name = "sandan";
        sandan.have = true;
        sandan.level = 1;
        sandan.maxlevel = 5;
        sandan.price = new int[] { 0, 0, 2000, 5000, 10000, 20000 };
        sandan.consume = new int[] { 15, 30, 45, 60, 75 };
        sandan.speed = new int[] { 1, 2, 3, 4, 5 };
        weaponDtos.Add(sandan);

        WeaponDto zhihong = new WeaponDto();
        zhihong.name = "zhihong";
        zhihong.have = true;
        zhihong.level = 1;
        zhihong.maxlevel = 5;
        zhihong.price = new int[] { 0, 0, 1000, 3000, 5000, 10000 };
        zhihong.consume = new int[] { 10, 20, 30, 40, 50 };
        zhihong.speed = new int[] { 1, 1, 1, 1, 1 };
        weaponDtos.Add(zhihong);

        WeaponDto zhuiji = new WeaponDto();
        zhuiji.name = "zhuiji";
        zhuiji.have = true;
        zhuiji.level = 1;
        zhuiji.maxlevel = 5;
        zhuiji.price = new int[] { 0, 0, 3000, 8000, 15000, 30000 };
        zhuiji.consume = new int[] { 20, 40, 60, 80, 90 };
        zhuiji.speed = new int[] { 1, 1, 1, 1, 1 };
        weaponDtos.Add(zhuiji);
        memberInfo.weapons = weaponDtos;


        List<Illustrations> illustrations = new List<Illustrations>(10);
        // Adds 29 entries, more than the initial capacity of 10, so the list grows as needed. Only
        // the first is marked owned.
        for (int i = 0; i < 29; i++)
        {
            Illustrations Illustration = new Illustrations();
            Illustration.have = false;
            illustrations.Add(Illustration);
        }

        illustrations[0].have = true;

        memberInfo.illustrations = illustrations;

        PlayerPrefs.SetString("MemberInfoDto", JsonMapper.ToJson(memberInfo));
    }

    /// <summary>
    /// The first two characters give the slot and the rest is stored. For example, "03abc" gives 3
    /// % 20 = 3, so slot 3 gets "abc". Input shorter than two characters throws from Substring, and
    /// a non-digit prefix throws FormatException. The same format is used by setRankScore,
    /// setRankTimeDate and setRankTime.
    /// </summary>
    void setRankScoreDate(string data)
    {
        int i = System.Convert.ToInt32(data.Substring(0, 2));
        i = i % 20;
        memberInfo.rankScoreDate[i] = data.Substring(2);
    }

    void setRankScore(string data)
    {
        int i = System.Convert.ToInt32(data.Substring(0, 2));
        i = i % 20;
        memberInfo.rankScore[i] = data.Substring(2);
    }

    void setRankTimeDate(string data)
    {
        int i = System.Convert.ToInt32(data.Substring(0, 2));
        i = i % 20;
        memberInfo.rankTimeDate[i] = data.Substring(2);
    }

    void setRankTime(string data)
    {
        int i = System.Convert.ToInt32(data.Substring(0, 2));
        i = i % 20;
        memberInfo.rankTime[i] = data.Substring(2);
    }




    void getCoin(string buyType)
    {
        // Purchase codes "1" to "8" map to fixed gold amounts. Any other string adds nothing but
        // still runs the callback.
        switch (buyType)
        {
            case "1": memberInfo.gold += 500; break;
            case "2": memberInfo.gold += 1000; break;
            case "3": memberInfo.gold += 2100; break;
            case "4": memberInfo.gold += 4200; break;
            case "5": memberInfo.gold += 10000; break;
            case "6": memberInfo.gold += 20000; break;
            case "7": memberInfo.gold += 40000; break;
            case "8": memberInfo.gold += 60000; break;
        }
        CoinsAdditionCallBack();
    }
    void CloseIapCoverBg()
    {
        ifbuy = false;
    }
    //金币增加的回调方法
    void CoinsAdditionCallBack()
    {
        // Shows the tips prefab when gold reaches 1000 with upgradeState set, or 2000 with
        // buyLevelState set. CreateUIPrefab skips it if a copy already exists.
        if ((memberInfo.gold >= 1000 && memberInfo.upgradeState) || (memberInfo.gold >= 2000 && memberInfo.buyLevelState))
        {
            GameObject.Find("guiFunctions").SendMessage("CreateUIPrefab", "inGameTipsP");
        }
    }
}

//会员实体类
public class MemberInfoDto
{
    /// <summary>
    /// JsonMapper.ToObject creates instances through this parameterless constructor. The same holds
    /// for the other profile and log types below.
    /// </summary>
    public MemberInfoDto()
    {
    }

    /// <summary>
    /// 会员姓名
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 将要去的场景
    /// </summary>
    public int toScene { get; set; }

    /// <summary>
    /// 会员当前的金币数
    /// </summary>
    public int gold { get; set; }

    /// <summary>
    /// 会员当前所处的关卡阶段
    /// </summary>
    public int level { get; set; }

    /// <summary>
    /// 所选择的场景
    /// </summary>
    public int selectScene { get; set; }

    /// <summary>
    /// 分数排行榜的日期
    /// </summary>
    public string[] rankScoreDate { get; set; }

    /// <summary>
    /// 分数排行榜的分数
    /// </summary>
    public string[] rankScore { get; set; }

    /// <summary>
    /// 时间排行榜的日期
    /// </summary>
    public string[] rankTimeDate { get; set; }

    /// <summary>
    /// 时间排行榜的时间
    /// </summary>
    public string[] rankTime { get; set; }

    /// <summary>
    /// 该会员游戏游戏分钟数
    /// </summary>
    public int playMinutes { get; set; }

    /// <summary>
    /// 该会员游戏当前的时间
    /// </summary>
    public long startTick { get; set; }

    /// <summary>
    /// 该会员的上一次总共的游戏分钟数
    /// </summary>
    public int totalMinutes { get; set; }

    /// <summary>
    /// 游戏音效
    /// </summary>
    public bool soundState { get; set; }

    /// <summary>
    /// 游戏背景乐
    /// </summary>
    public bool musicState { get; set; }

    /// <summary>
    /// 游戏提示开启
    /// </summary>
    public bool informState { get; set; }

    /// <summary>
    /// 游戏新手提示
    /// </summary>
    public bool tutorialState { get; set; }

    /// <summary>
    /// 启示释放金币
    /// </summary>
    public bool upgradeState { get; set; }

    /// <summary>
    /// 启示购买新关卡
    /// </summary>
    public bool buyLevelState { get; set; }

    /// <summary>
    /// 关卡(系列)
    /// </summary>
    public List<GameScene> scenes { get; set; }

    /// <summary>
    /// 获取的奖杯数
    /// </summary>
    public List<Prize> prizes { get; set; }

    /// <summary>
    /// Four weapons in a new profile, in the order wangdan, sandan, zhihong, zhuiji.
    /// </summary>
    public List<WeaponDto> weapons { get; set; }

    /// <summary>
    /// 29 entries in a new profile, with only index 0 owned.
    /// </summary>
    public List<Illustrations> illustrations { get; set; }

    //返回已经解锁的最大场景
    public int ReturnUnlockScenesCount()
    {
        // Returns the index of the first locked scene, which is the number of unlocked scenes
        // before it. The new profile gives 1, and all five unlocked gives 5. This throws if scenes
        // is null.
        for (int i = 0; i < scenes.Count; i++)
        {
            if (!scenes[i].have)
            {
                return i;
            }
        }
        return scenes.Count;
    }

}


/// <summary>
/// One purchasable level. InitMemberInfo creates five of them.
/// </summary>
public class GameScene
{
    public GameScene()
    {

    }

    /// <summary>
    /// 关卡名称
    /// </summary>
    public string name { get; set; }

    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool have { get; set; }

    /// <summary>
    /// 解锁需的金币
    /// </summary>
    public int price { get; set; }

    /// <summary>
    /// 关卡内蜘蛛的最高倍数
    /// </summary>
    public int spiderMaxMultiple { get; set; }

}

/// <summary>
/// 奖品
/// </summary>
public class Prize
{

    /// <summary>
    /// 奖品名称
    /// </summary>
    public string name;

    /// <summary>
    /// 是否拥有奖品
    /// </summary>
    public bool have;
}

/// <summary>
/// 武器
/// </summary>
public class WeaponDto
{
    /// <summary>
    /// price holds maxlevel + 1 values, while speed and consume hold maxlevel values each.
    /// </summary>
    public WeaponDto()
    {

    }

    public string name { get; set; }

    /// <summary>
    /// Starts at 1 with maxlevel 5 in every default weapon.
    /// </summary>
    public int level { get; set; }

    public int maxlevel { get; set; }

    public bool have { get; set; }

    /// <summary>
    /// 武器伤害
    /// </summary>
    public int[] speed { get; set; }

    /// <summary>
    /// 购买的花费
    /// </summary>
    public int[] price { get; set; }

    /// <summary>
    /// 武器消耗蜘蛛血量
    /// </summary>
    public int[] consume { get; set; }
}

/// <summary>
/// A single owned flag. The profile keeps 29 of these in a list.
/// </summary>
public class Illustrations
{
    public Illustrations()
    {
    }

    public bool have { get; set; }
}


/// <summary>
/// Usage log that PlayInfo stores under the "playInfo" key and posts as JSON.
/// </summary>
public class MemberLogDto
{
    public MemberLogDto()
    {
    }


    /// <summary>
    ///设备ID
    /// </summary>
    public string deviceid { get; set; }

    /// <summary>
    /// 性别 true为男 false为女
    /// </summary>
    public bool sex { get; set; }

    /// <summary>
    /// 国籍
    /// </summary>
    public string nationality { get; set; }

    /// <summary>
    /// 账户余额
    /// </summary>
    public int money { get; set; }

    /// <summary>
    /// 应用游戏打开次数
    /// </summary>
    public List<OpenApplicationDto> openApplicationDtos { get; set; }

    /// <summary>
    /// 游戏时长记录
    /// </summary>
    public List<GameTimeDto> gameTimeDtos { get; set; }

    /// <summary>
    /// 游戏支付记录
    /// </summary>
    public List<PayUseDto> payUseDtos { get; set; }

    /// <summary>
    /// 游戏链接记录
    /// </summary>
    public List<OpenLinkDto> openLinkDtos { get; set; }

}

/// <summary>
/// One entry per calendar day. times counts the launches on that day.
/// </summary>
public class OpenApplicationDto
{
    public OpenApplicationDto()
    {

    }
    /// <summary>
    /// 总次数
    /// </summary>
    public int times { get; set; }

    /// <summary>
    /// Date string in "yyyy-MM-dd" form, compared as text to decide whether a new day has begun.
    /// </summary>
    public string time_day { get; set; }
}

/// <summary>
/// Per-day play time. time_long is summed from Time.time in whole seconds.
/// </summary>
public class GameTimeDto
{
    public GameTimeDto()
    {

    }
    /// <summary>
    /// 某一天
    /// </summary>
    public string time_day { get; set; }

    /// <summary>
    /// 游戏时长
    /// </summary>
    public int time_long { get; set; }
}

/// <summary>
/// One entry per call to addPayUseDto. Entries are never merged.
/// </summary>
public class PayUseDto
{
    public PayUseDto()
    {

    }
    /// <summary>
    /// 支付项目
    /// </summary>
    public string payitem { get; set; }

    /// <summary>
    /// 支付的钱 美金
    /// </summary>
    public int money { get; set; }
}

/// <summary>
/// A count of opens per link name and day.
/// </summary>
public class OpenLinkDto
{
    public OpenLinkDto()
    {

    }
    /// <summary>
    /// 链接名称
    /// </summary>
    public string link_name { get; set; }

    /// <summary>
    /// 进入链接次数
    /// </summary>
    public int link_count { get; set; }

    /// <summary>
    /// 进入时间
    /// </summary>
    public string time_day { get; set; }
}

/// <summary>
/// Frame-flipping animator. A subclass calls Initialise, then StartAnim or StartAnimRev. Anim then
/// shows one texture from Main.main.texturesManager.multiTexs[texsArray] every animTime seconds.
/// </summary>
public abstract class AnimObject : MonoBehaviour
{
    protected enum LOOPTYPE
    {
        /// <summary>
        /// With Once or None, reaching the end leaves the index unchanged, so the last frame keeps
        /// being shown while the repeat continues.
        /// </summary>
        Loop, OnceThenDie, Once, PingPong, None
    }

    /// <summary>
    /// True while stepping backward through the frames.
    /// </summary>
    protected bool bReverse;
    /// <summary>
    /// Row of multiTexs to draw from.
    /// </summary>
    protected int texsArray;
    protected float animTime;
    protected LOOPTYPE loopType;
    /// <summary>
    /// Index of the frame shown on the next tick, from 0 to texsNum - 1.
    /// </summary>
    protected int texsNO;
    protected int texsNum;

    /// <summary>
    /// Called once when a OnceThenDie run reaches its end frame.
    /// </summary>
    protected abstract void Die();

    protected void Initialise(int iTexsNum, float iAnimTime, int iTexsArray, LOOPTYPE eLoopType)
    {
        texsNum = iTexsNum;
        animTime = iAnimTime;
        texsArray = iTexsArray;
        loopType = eLoopType;
    }

    protected void StartAnim()
    {
        texsNO = 0;
        bReverse = false;
        // Cancelling first stops a restart from stacking a second repeating call, which would
        // double the frame rate.
        CancelInvoke("Anim");
        InvokeRepeating("Anim", 0, animTime);
    }

    protected void StartAnimRev()
    {
        // Begins at the last frame and counts down toward 0.
        texsNO = texsNum - 1;
        bReverse = true;
        CancelInvoke("Anim");
        InvokeRepeating("Anim", 0, animTime);
    }

    void Anim()
    {
        // Skips the tick entirely when no Main instance exists, so the frame index does not
        // advance either.
        if (Main.main == null) return;
        // The frame is drawn before the index moves, so the first tick shows the start frame.
        if (Main.main.texturesManager != null) renderer.material.mainTexture = Main.main.texturesManager.multiTexs[texsArray][texsNO];
        if (bReverse)
        {
            if (texsNO == 0)
            {
                if (loopType == LOOPTYPE.Loop)
                    texsNO = texsNum - 1;
                else if (loopType == LOOPTYPE.OnceThenDie)
                {
                    // Switching to None before Die stops later ticks of the still-running repeat
                    // from calling Die again.
                    loopType = LOOPTYPE.None;
                    Die();
                }
                else if (loopType == LOOPTYPE.PingPong)
                    bReverse = false;
            }
            else texsNO--;
        }
        else
        {
            // Forward end handling. With texsNum 4 and PingPong the frames run
            // 0,1,2,3,3,2,1,0,0,1, so each end frame shows twice because the turn uses up one
            // tick. Loop with texsNum 3 runs 0,1,2,0,1,2.
            if (texsNO == texsNum - 1)
            {
                if (loopType == LOOPTYPE.Loop)
                    texsNO = 0;
                else if (loopType == LOOPTYPE.OnceThenDie)
                {
                    loopType = LOOPTYPE.None;
                    Die();
                }
                else if (loopType == LOOPTYPE.PingPong)
                    bReverse = true;
            }
            else texsNO++;
        }
    }
}

public class AutoDestroy : MonoBehaviour
{
    void Start()
    {
        // Removes the object 8 seconds after it starts.
        Invoke("InvokeDestroy", 8f);
    }

    void InvokeDestroy()
    {
        Destroy(gameObject);
    }
}

public class FadeDestroy : MonoBehaviour
{
    //淡出效果

    void Start()
    {
        // iTween fades alpha to 0 after a 1.5-second delay. On completion it calls InvokeDestroy
        // on this object.
        iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "delay", 1.5f, "oncomplete", "InvokeDestroy"));
    }

    void InvokeDestroy()
    {
        Destroy(gameObject);
    }
}

/// <summary>
/// Plain frame timer. UpdateTime reports when about a second has passed and records the frame count
/// for that second.
/// </summary>
public class Fps
{
    private int frames;

    public int fps;
    public int second;
    public float milliSecond;

    /// <summary>
    /// With bCanPause, no time is counted while help is shown or outside the Fight state. Overshoot
    /// past 1 second is dropped. For example, frames of 0.3 s add up to 0.3, 0.6, 0.9 and 1.2, so
    /// the call returns true on the fourth frame with fps 4, and the extra 0.2 s is lost.
    /// </summary>
    public bool UpdateTime(bool bCanPause)
    {
        if (bCanPause)
        {
            if (Main.main.helpState >= 0 || Main.main.gameState != Main.STATE.Fight) return false;
        }

        this.milliSecond += Time.deltaTime;  //s
        this.frames++;

        if (this.milliSecond > 1)
        {
            this.second++;
            this.milliSecond = 0;
            this.fps = this.frames;
            this.frames = 0;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Overrides the elapsed second count, for example to restart a timer.
    /// </summary>
    public void setSecond(int f)
    {
        second = f;
    }
}

/// <summary>
/// GUI helper whose methods other code invokes by name through SendMessage on the guiFunctions
/// object, such as PausePlane and CreateUIPrefab.
/// </summary>
public class GUIFunctions : MonoBehaviour
{
    private Fps cFps;
    private GUIText hud;
    private bool bShowHUD;
    private bool bTestType;

    void Start()
    {
        cFps = new Fps();
        // The HUD object must already be in the scene when this starts.
        hud = GameObject.Find("HUD").guiText;
    }

    void Update()
    {
        if (Main.main != null)
        {
            // Passing false keeps the count running during pauses. HUD and CheatCode run once per
            // second.
            if (cFps.UpdateTime(false))
            {
                HUD();
                CheatCode();
            }
        }
    }

    void HUD()
    {
        if (bShowHUD == false) return;

        // Text shows the fps together with the object pools' expand count.
        hud.text = "fps:" + cFps.fps.ToString() + Main.main.objectsStacks.GetStackExpandTimes();
    }

    void CheatCode()
    {
    }

    void WeaponCostUp()
    {
        // Null entries are skipped, so destroyed spiders left in the list do not throw.
        foreach (Transform t in Main.main.spiders)
        {
            if (t != null) t.SendMessage("SwitchWeaponCost", 1);
        }
    }
    void WeaponCostDown()
    {
        foreach (Transform t in Main.main.spiders)
        {
            if (t != null) t.SendMessage("SwitchWeaponCost", -1);
        }
    }

    void PausePlane()
    {
        if (Main.main.gameState == Main.STATE.Fight)
        {
            // Unity appends "(Clone)" to instantiated names, so this lookup finds a pause dialog
            // already open and prevents a second one.
            if (!GameObject.Find("pauseDialog(Clone)"))
            {
                Instantiate(Resources.Load("Prefabs/pauseDialog"));
            }
        }
    }

    void CreateUIPrefab(string sName)
    {
        // Same "(Clone)" lookup, so any named prefab exists at most once at a time.
        if (GameObject.Find(sName + "(Clone)") == null)
        {
            Instantiate(Resources.Load("Prefabs/" + sName));
        }
    }
}

/// <summary>
/// 收取小虫子和蜘蛛的掉落... 计算倍数..
/// </summary>
public class GameUtils
{
    /// <summary>
    /// Found once in the constructor, so GameUtils must be created after a scene containing an
    /// "addNums" object has loaded.
    /// </summary>
    AddNums addNums;
    public GameUtils()
    {
        addNums = GameObject.Find("addNums").GetComponent<AddNums>();
    }
    /// <summary>
    /// 创建金币
    /// </summary>
    /// <param name="position"></param>
    /// <param name="nBase"></param>
    /// <param name="Rate"></param>
    /// <param name="nLayer"></param>
    public void MakeCoins(Vector3 position, int nBase, int Rate, int nLayer)
    {
        // A zero base credits nothing and spawns nothing.
        if (nBase == 0) return;

        // A Rate of 0 or less counts as 1. For example, nBase 30 with Rate 4 gives 120, and with
        // Rate 0 gives 30.
        int nNum = (Rate > 0 ? Rate : 1) * nBase;

        // Gold, the super-weapon meter and income all receive the same total before any visuals.
        GameInfo.memberInfo.gold += nNum;
        Main.main.goldManager.UpdateSuperWeapon(nNum);
        Main.main.goldManager.income += nNum;

        if (Main.main.soundManager != null) Main.main.soundManager.PlayGoldSounds(nNum);

        MakeRaisingNums(position, nBase, Rate, nLayer, false);
        // With a multiplier, the counter shows base and rate separately. Otherwise it shows the
        // total with rate 1.
        if (Rate > 0)
        {
            addNums.Init(nBase, Rate);
        }
        else
        {
            addNums.Init(nNum, 1);
        }

        // Runs after gold is added, so a threshold crossed by this payout is noticed at once.
        UpdatePrizes();

        if (nLayer == 2)
        {
            GameObject.Find("smallGamesManager").SendMessage("CreatTmpCamera");
        }

        // Only the coin visuals are capped, never the credited gold. Big coins are min(nNum / 5,
        // 5) and small ones min(nNum % 10, 5). For example, 120 gives 5 big and 0 small, and 23
        // gives 4 big and 3 small.
        int nGoldTicks = nNum / 5;
        int nLastDigit = nNum % 10;
        int nBigCount = 0;

        while (nBigCount < (nGoldTicks < 5 ? nGoldTicks : 5))
        {
            GameObject coin = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.coin);
            // The integer Random.Range excludes its maximum, so offsets run from -5 to 4 on x and
            // -3 to 2 on z, at height 0.
            coin.transform.position = new Vector3(position.x + UnityEngine.Random.Range(-5, 5), 0, position.z + UnityEngine.Random.Range(-3, 3));
            // Big coins get 32f as the second argument, while small ones get 16f.
            coin.transform.GetChild(0).GetComponent<Coin>().Init(0, 32f);
            coin.layer = nLayer;
            nBigCount++;
        }
        int nSmallCount = 0;
        while (nSmallCount < (nLastDigit < 5 ? nLastDigit : 5))
        {
            GameObject coin = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.coin);
            coin.transform.position = new Vector3(position.x + UnityEngine.Random.Range(-5, 5), 0, position.z + UnityEngine.Random.Range(-3, 3));
            coin.transform.GetChild(0).GetComponent<Coin>().Init(0, 16f);
            coin.layer = nLayer;
            nSmallCount++;
        }
    }

    /// <summary>
    /// 创建头顶隐藏数字
    /// </summary>
    /// <param name="position"></param>
    /// <param name="nBase"></param>
    /// <param name="Rate"></param>
    /// <param name="nLayer"></param>
    /// <param name="BSmall"></param>
    public void MakeRaisingNums(Vector3 position, int nBase, int Rate, int nLayer, bool BSmall)
    {
        // Takes a pooled object rather than instantiating a new one.
        GameObject raisingNums = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.raisingNums);
        raisingNums.GetComponent<RaisingNums>().Init(position, nBase, Rate, nLayer, BSmall);
    }

    /// <summary>
    /// True only when the count of active children equals ilastNum exactly. For example, three
    /// children with one active and ilastNum 1 gives true.
    /// </summary>
    public bool CheckParentDie(Transform tParent, int ilastNum)
    {
        int numActive = 0;

        for (int i = 0; i < tParent.childCount; i++)
        {
            if (tParent.GetChild(i).gameObject.active) numActive++;
        }

        if (numActive == ilastNum) return true;
        return false;
    }

    public void UpdatePrizes()
    {
        // Does nothing during help or after all 8 thresholds are passed.
        if (Main.main.helpState >= 0 || Main.main.nextHonor == 8) return;

        // The getHonor prefab is deduplicated by CreateUIPrefab, so repeated payouts above the
        // threshold do not stack copies.
        if (GameInfo.memberInfo.gold >= GameInfo.prizesScore[Main.main.nextHonor])
            GameObject.Find("guiFunctions").SendMessage("CreateUIPrefab", "getHonor");
    }


}

/// <summary>
/// Collects launches, play time, link opens and payments into memberLog and stores them locally.
/// The stored log is posted on the next launch and discarded only after the server replies "true".
/// </summary>
public class PlayInfo : MonoBehaviour
{
    public static MemberLogDto memberLog = null;
    /// <summary>
    /// Target of the POST made by submitDto.
    /// </summary>
    public string url = "http://203.0.113.41/Default.aspx";

    void Awake()
    {
        // A saved log gets one more app open recorded and is posted as saved. A new log gets its
        // first entries from toInit.
        string plStr = PlayerPrefs.GetString("playInfo");
        if (plStr != null && plStr.Length > 0)
        {
            memberLog = JsonMapper.ToObject<MemberLogDto>(plStr);
            addOpenApplicationDto();
            // The string posted is the one read from PlayerPrefs before this launch's open was
            // added, so the upload leaves out the current launch.
            StartCoroutine(submitDto(plStr));
        }
        else
        {
            toInit();
        }
    }
    void OnApplicationQuit()
    {
        if (memberLog != null)
        {
            // Adds this session's seconds before saving, so the stored log includes the session's
            // play time.
            addGameTimeDto();
            PlayerPrefs.SetString("playInfo", JsonMapper.ToJson(memberLog));
        }
    }

    /// <summary>
    /// Starts every list with one entry, using placeholder "null" names and 0 money. The add
    /// methods read the last element, so these lists must never be empty once created. The new log
    /// is first saved at quit.
    /// </summary>
    private void toInit()
    {
        memberLog = new MemberLogDto();
        memberLog.deviceid = SystemInfo.deviceUniqueIdentifier;
        memberLog.money = 0;
        memberLog.sex = true;
        memberLog.nationality = "USA";
        addGameTimeDto();
        addOpenApplicationDto();
        addOpenLinkDto("null");
        addPayUseDto("null", 0);
    }

    //添加应用游戏打开次数
    public void addOpenApplicationDto()
    {
        string time_day = System.DateTime.Now.ToString("yyyy-MM-dd");
        if (memberLog.openApplicationDtos != null)
        {
            int last = memberLog.openApplicationDtos.Count - 1;
            // Same day adds to the last entry, and a new day appends one. For example, a second
            // launch on the same date raises times from 1 to 2.
            if (memberLog.openApplicationDtos[last].time_day != time_day)
            {
                OpenApplicationDto oad = new OpenApplicationDto();
                oad.time_day = time_day;
                oad.times = 1;
                memberLog.openApplicationDtos.Add(oad);
            }
            else
            {
                memberLog.openApplicationDtos[last].times++;
            }
        }
        else
        {
            List<OpenApplicationDto> oads = new List<OpenApplicationDto>();
            OpenApplicationDto oad = new OpenApplicationDto();
            oad.time_day = time_day;
            oad.times = 1;
            oads.Add(oad);
            memberLog.openApplicationDtos = oads;
        }

    }
    //添加游戏时长记录
    public void addGameTimeDto()
    {
        string time_day = System.DateTime.Now.ToString("yyyy-MM-dd");
        if (memberLog.gameTimeDtos != null)
        {
            int last = memberLog.gameTimeDtos.Count - 1;
            if (memberLog.gameTimeDtos[last].time_day != time_day)
            {
                GameTimeDto gtd = new GameTimeDto();
                gtd.time_day = time_day;
                // Time.time counts seconds since the app started. For example, quitting after
                // 125.7 s records 125.
                gtd.time_long = (int)Time.time;
                memberLog.gameTimeDtos.Add(gtd);
            }
            else
            {
                memberLog.gameTimeDtos[last].time_long += (int)Time.time;
            }
        }
        else
        {
            List<GameTimeDto> gtds = new List<GameTimeDto>();
            GameTimeDto gtd = new GameTimeDto();
            gtd.time_day = time_day;
            gtd.time_long = (int)Time.time;
            gtds.Add(gtd);
            memberLog.gameTimeDtos = gtds;
        }
    }
    //添加游戏支付记录
    public void addPayUseDto(string payItem, int money)
    {
        // Always appends, with no grouping by day or item.
        if (memberLog.payUseDtos != null)
        {
            PayUseDto pud = new PayUseDto();
            pud.money = money;
            pud.payitem = payItem;
            memberLog.payUseDtos.Add(pud);
        }
        else
        {
            List<PayUseDto> puds = new List<PayUseDto>();
            PayUseDto pud = new PayUseDto();
            pud.money = money;
            pud.payitem = payItem;
            puds.Add(pud);
            memberLog.payUseDtos = puds;
        }
    }
    //添加游戏链接记录
    public void addOpenLinkDto(string linkName)
    {
        string time_day = System.DateTime.Now.ToString("yyyy-MM-dd");
        if (memberLog.openLinkDtos != null)
        {
            int last = memberLog.openLinkDtos.Count - 1;
            // A date differing from the last entry means a new day, so a fresh entry is started.
            if (memberLog.openLinkDtos[last].time_day != time_day)
            {
                OpenLinkDto old = new OpenLinkDto();
                old.time_day = time_day;
                old.link_count = 1;
                old.link_name = linkName;
                memberLog.openLinkDtos.Add(old);
            }
            else
            {
                int num = 0;
                // Scans for an entry with today's date and the same name, keeping the last match's
                // index in num. A nonzero num is incremented, otherwise a new entry is appended.
                for (int i = 0; i < last + 1; i++)
                {
                    if (memberLog.openLinkDtos[i].time_day == time_day && memberLog.openLinkDtos[i].link_name == linkName)
                    {
                        num = i;
                    }
                }
                if (num != 0)
                    memberLog.openLinkDtos[num].link_count++;
                else
                {
                    OpenLinkDto old = new OpenLinkDto();
                    old.time_day = time_day;
                    old.link_count = 1;
                    old.link_name = linkName;
                    memberLog.openLinkDtos.Add(old);
                }
            }

        }
        else
        {
            List<OpenLinkDto> olds = new List<OpenLinkDto>();
            OpenLinkDto old = new OpenLinkDto();
            old.time_day = time_day;
            old.link_count = 1;
            old.link_name = linkName;
            olds.Add(old);
            memberLog.openLinkDtos = olds;
        }
    }

    IEnumerator submitDto(string dto)
    {
        string respon = string.Empty;
        WWWForm form = new WWWForm();
        // Sends the stored JSON as the form field "dto".
        form.AddField("dto", dto);
        WWW www = new WWW(url, form);
        yield return www;
        if (www.error != null)
        {
            // On a network error respon holds the error text, so the check below fails and the
            // saved log is kept for the next launch.
            respon = www.error;
        }
        else
        {
            respon = www.text;
        }
        if (respon == "true")
        {
            // Deletes the stored log and starts a new one. The log is written back to PlayerPrefs
            // at quit.
            PlayerPrefs.DeleteKey("playInfo");
            toInit();
        }
    }
}

public static class Link
{
    /// <summary>
    /// Each value equals its own field name.
    /// </summary>
    public static string Link1 = "Link1";
    public static string Link2 = "Link2";
}

public static class Pay
{
    public static string Pay1 = "Pay1";
    public static string Pay2 = "Pay2";
}

/// <summary>
/// Static wrappers that call Java methods by name on the Android activity. Start must run first to
/// fill currentActivity, and any wrapper called before that throws a NullReferenceException.
/// </summary>
public class DIY_Plugins : MonoBehaviour
{
    public static AndroidJavaObject currentActivity;

    // Use this for initialization
    void Start()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // Reads the static currentActivity field of the Unity player class.
        currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    void Update()
    {

    }
    public static void OnStartFlurry()
    {
        currentActivity.Call("onStartSession");
    }
    public static void OnEndFlurry()
    {
        currentActivity.Call("onEndSession");
    }
    public static void LogEvent(string eventID)
    {
        currentActivity.Call("LogEvent", eventID);
    }

    /// <summary>
    /// 显示YOUMI广告的方法
    /// </summary>
    public static void ShowYoumiOffer()
    {
        currentActivity.Call("showYoumiOffer");
    }
    /// <summary>
    /// 得到点的方法
    /// </summary>
    public static int GetYoumiPoint()
    {
        // Returns the Java method's int result directly.
        return currentActivity.Call<int>("getYoumiPoints");
    }
    /// <summary>
    /// 花费点的方法
    /// </summary>
    public static void SpentYoumiPoints(int num)
    {
        currentActivity.Call("spendYoumipoints", num);
    }

    /// <summary>
    /// Both values are passed to Java as strings.
    /// </summary>
    public static void CreateNotification(string minutes, string coins)
    {
        currentActivity.Call("SendNotification", minutes, coins);
    }

    public static void KillNotification()
    {
        currentActivity.Call("CancelNotification");
    }

    public static void showUmobADs()
    {
        currentActivity.Call("showUmobAds");
    }
    public static void hideUmobADs()
    {
        currentActivity.Call("hideUmobAds");
    }

}
