// Scene 3, the battle, built in code with just what the battle's scripts look up.
// The field lies in the x-z plane: the battle camera looks down -y from y 90 (its rays reach y -10)
// and shows x ±150·aspect, z ±100; the tank with the main spider sits below z -75. HUD objects lie
// between y 20 and 30, dialogs higher. The small games' EZ GUI lies far off, at x 3000.
using UnityEngine;

static class BattleScene
{
    /// <summary>
    /// Only stores the builder: scene 3 is built when Engine.LoadScene(3) runs, which logs and
    /// returns if this was never called. Engine.Reset clears both scenes and prefabs, so this must
    /// run again after every Reset.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(3, Battle);
        BattlePrefabs.Register();
    }

    /// <summary>
    /// LoadScene first destroys every object whose root is not kept, then calls this with
    /// Engine.building set, and wakes the objects made here only after it returns.
    /// </summary>
    static void Battle()
    {
        GameObject camera = Build.Obj("battleCamera", null, 0, 90, 0);
        // A 90 degree turn about x points the camera's forward along -y and its up along +z, so
        // screen height maps to z and screen width to x.
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        // Camera.main returns the first active, enabled camera whose object carries this tag, so
        // this is the camera it finds.
        camera.tag = "MainCamera";
        Camera cam = Build.Add<Camera>(camera);
        // Half the view height: the camera shows z from -100 to 100, the 200 units the backgrounds
        // are scaled to.
        cam.orthographicSize = 100;
        // Camera.allCameras sorts by descending depth, so this camera (-1) comes before the small
        // games' camera (-2).
        cam.depth = -1;
        Build.Add<AudioSource>(camera);

        // At y -20 and -15, the two background layers lie beyond y -10, where the header puts the
        // end of the camera's rays.
        GameObject bg = Build.Sprite("bg", null, 0, -20, 0);
        bg.transform.localScale = new Vector3(300 * GameInfo.aspect, 1, 200);
        // With loop set, AudioSource.isPlaying stays true from Play until Stop instead of ending
        // after the clip's length.
        Build.Add<AudioSource>(bg).loop = true;
        Build.Sprite("bgLayer0", null, 0, -15, 0).transform.localScale = new Vector3(300 * GameInfo.aspect, 1, 200);

        GameObject gui = Build.Obj("guiFunctions");
        Build.Add<GUIFunctions>(gui);
        Build.Add<MainGUI>(gui);
        Build.Add<ObjectsStacks>(Build.Obj("objectsStacks"));
        Build.Add<InsectsManager>(Build.Obj("insectsManager"));
        Build.Add<SmallGamesManager>(Build.Obj("smallGamesManager"));
        Build.Add<InsectsLocus>(Build.Obj("insectsLocus"));
        // Same z, -87, as mainSpider, inside the strip below z -75 that the header gives the tank.
        Build.Obj("weaponsTmpParent", null, 0, -4, -87);

        Hud();
        SmallGames();
        // Main is the last object made, after the HUD and the small games are in place.
        Build.Add<Main>(Build.Obj("main"));
    }

    // The HUD under Parent, which Main stretches by the aspect.
    static void Hud()
    {
        Transform parent = Build.Obj("Parent").transform;
        // z 95 places the text just inside the top edge of the view at z 100.
        Build.Add<GUIText>(Build.Obj("HUD", parent, 0, 30, 95));

        GameObject spider = Build.Box("mainSpider", null, 0, 20, -87, 1, 1, 1);
        // A unit box scaled 30 by 20 spans x -15 to 15 and z -97 to -77 around its centre at z
        // -87.
        spider.transform.localScale = new Vector3(30, 1, 20);
        spider.tag = "SimpleButton";
        Build.Add<Spider>(spider).seatNO = 0;
        Build.Sprite("weaponCostShow0", parent, -6, 25, -97).transform.localScale = new Vector3(6, 1, 6);
        Build.Sprite("weaponCostShow1", parent, 6, 25, -97).transform.localScale = new Vector3(6, 1, 6);
        // Minus and plus sit symmetrically at x -36 and 36, either side of the two cost sprites at
        // x -6 and 6.
        BattlePrefabs.Button("weaponMinus", parent, -36, 30, -88, 20, 20);
        BattlePrefabs.Button("weaponPlus", parent, 36, 30, -88, 20, 20);
        // pause sits near the top right corner (x 135, z 86), and iap mirrors it at the bottom
        // left (x -135, z -86).
        BattlePrefabs.Button("pause", parent, 135, 30, 86, 20, 20);
        BattlePrefabs.Button("iap", parent, -135, 30, -86, 24, 20);
        Build.Sprite("energyBar", parent, 90, 25, -92).transform.localScale = new Vector3(80, 1, 8);

        GameObject honorPanel = Build.Obj("honorPanel", parent, -130, 30, 86);
        // honor sits at the panel's origin, so it lands at x -130, z 86, near the top left.
        GameObject honor = Build.Box("honor", honorPanel.transform, 0, 0, 0, 1, 1, 1);
        honor.transform.localScale = new Vector3(24, 1, 24);
        honor.tag = "SimpleButton";
        Build.Add<PopTips>(honor);

        GameObject clock = Build.Obj("clock", parent, -100, 25, -90);
        Build.Add<Clock>(clock);
        Build.Obj("rotateShow", clock.transform, -12, 0, 0);
        Build.Sprite("timeShow0", clock.transform, 4, 0, 0);
        Build.Sprite("timeShow1", clock.transform, -4, 0, 0);

        GameObject coins = Build.Obj("coinScroller", parent, -50, 25, -95);
        Build.Add<CoinScroller>(coins);
        // Eight digits 8 apart: GoldNum0 at x 28 down to GoldNum7 at x -28, centred on the
        // scroller.
        for (int i = 0; i < 8; i++) Build.Sprite("GoldNum" + i, coins.transform, 28 - 8 * i, 0, 0);

        GameObject addNums = Build.Obj("addNums");
        Build.Add<AddNums>(addNums);
        for (int n = 0; n < 2; n++)
        {
            // Both panels sit at the same point, x 175.5·aspect and z -28. That is past the right
            // edge at 150·aspect that the header gives.
            GameObject panel = Build.Obj("addNums" + n, addNums.transform, 175.5f * GameInfo.aspect, 0, -28);
            // Seven digits from x -30 leftwards in steps of 9, so GoldNum6 lands at -84. A local y
            // of 1000 lifts them far above the camera at y 90.
            for (int i = 0; i < 7; i++) Build.Sprite("GoldNum" + i, panel.transform, -30 - 9 * i, 1000, 0);
        }
    }

    // The small games' camera and its EZ GUI subtree (TabPanelManager, IAP, roulette, rewards),
    // far from the field so that the battle camera's rays never reach them.
    static void SmallGames()
    {
        GameObject games = Build.Obj("smallGames", null, 3000, 0, -100);
        // Tagged Camera rather than MainCamera, so Camera.main never returns it.
        games.tag = "Camera";
        Camera cam = Build.Add<Camera>(games);
        // Depth -2 puts it after the battle camera in Camera.allCameras.
        cam.depth = -2;
        cam.orthographicSize = 160;

        GameObject tabs = Build.Obj("TabPanelManager", games.transform, 0, 0, 100);
        TabPanelManager tpm = Build.Add<TabPanelManager>(tabs);
        GameObject ui = Build.Obj("uiManager", tabs.transform);
        tpm.uiManager = Build.Add<UIPanelManager>(ui);
        GameObject over = Build.Obj("overManager", tabs.transform);
        tpm.overManager = Build.Add<UIPanelManager>(over);

        // IAP panel: eight purchase buttons and the cover shown while a purchase runs.
        GameObject iap = Build.Inactive(Build.Obj("IAPPanel", ui.transform));
        IAPInvoking invoking = Build.Add<IAPInvoking>(iap);
        tpm.iapPanel = iap.transform;
        tpm.coverbg = invoking.coverbg = Build.Sprite("coverbg", iap.transform, 0, 0, -1).transform;
        // A zero scale leaves it no extent. Collider.Raycast rejects a box with a zero axis, so a
        // collider here takes no ray until it is scaled up.
        invoking.coverbg.localScale = Vector3.zero;
        tpm.tubiao = invoking.tubiao = Play(Build.Sprite("tubiao", iap.transform, 0, 100, -1));
        // Button i gets column i % 4 (x -150, -50, 50 or 150) and row 40 for the first four, -60
        // for the rest. For example, purchaseSix (i 5) lands at x -50, y -60. Each button names
        // the IAPInvoking method of its own name.
        string[] buys = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight" };
        for (int i = 0; i < 8; i++)
            EzButton("purchase" + buys[i], iap.transform, -150 + (i % 4) * 100, i < 4 ? 40 : -60, invoking, "purchase" + buys[i]);

        // Roulette panel.
        GameObject roulette = Build.Inactive(Build.Obj("RoulettePanel", ui.transform));
        SpiderAI ai = Build.Add<SpiderAI>(roulette);
        tpm.spider = roulette;
        tpm.rouletteBg = Build.Sprite("rouletteBg", roulette.transform, 0, 0, 1).transform;
        tpm.rouletteCoverBg = Build.Sprite("rouletteCoverBg", roulette.transform, 0, 0, 0.5f).transform;
        ai.lunpanchuxian = Build.Add<AudioSource>(Build.Obj("lunpanchuxian", roulette.transform));
        ai.lunpanzhuandong = Build.Add<AudioSource>(Build.Obj("lunpanzhuandong", roulette.transform));
        ai.rotate = Build.Sprite("rotate", roulette.transform);
        ai.bg = Build.Sprite("wheelBg", roulette.transform, 0, 0, 0.8f);
        ai.bgcover = Build.Sprite("bgcover", roulette.transform, 0, 0, 0.6f);
        ai.guangquan = Build.Sprite("guangquan", roulette.transform, 0, 0, -0.5f);
        ai.name = Build.Sprite("name", roulette.transform, 0, 180, -0.1f);
        ai.info = Build.Sprite("info", roulette.transform, 100, 0, -0.1f);
        ai.tpm = tpm;
        // count 8 matches the eight kedu texts made below.
        ai.count = 8;
        ai.time = 4;
        // play and stop share the spot (100, -80), and both start hidden.
        ai.play = EzButton("play", roulette.transform, 100, -80, ai, "PlayGame");
        ai.stop = EzButton("stop", roulette.transform, 100, -80, ai, "StopGame");
        ai.play.Hide(true);
        ai.stop.Hide(true);
        ai.jichufenzhi = Text("jichufenzhi", roulette.transform, "0");
        // Parented to the rotate sprite, the kedu texts turn with it.
        ai.kedu0 = Text("kedu0", ai.rotate.transform, "");
        ai.kedu1 = Text("kedu1", ai.rotate.transform, "");
        ai.kedu2 = Text("kedu2", ai.rotate.transform, "");
        ai.kedu3 = Text("kedu3", ai.rotate.transform, "");
        ai.kedu4 = Text("kedu4", ai.rotate.transform, "");
        ai.kedu5 = Text("kedu5", ai.rotate.transform, "");
        ai.kedu6 = Text("kedu6", ai.rotate.transform, "");
        ai.kedu7 = Text("kedu7", ai.rotate.transform, "");

        // Reward and fireworks panels.
        GameObject jiangli = Build.Inactive(Build.Obj("JiangliPanel", over.transform));
        JiangliController jc = Build.Add<JiangliController>(jiangli);
        tpm.jiangli = jiangli;
        jc.smallGameManager = tpm.uiManager;
        jc.overManager = tpm.overManager;
        // The one loaded prefab is shared with the fireworks panel below through show.yanhua.
        jc.yanhua = (GameObject)Resources.Load("Prefabs/yanhua");
        jc.gongxihuode = Build.Sprite("gongxihuode", jiangli.transform, 0, 300, -2);
        jc.jichufenzhi = Text("jichufenzhi", jiangli.transform, "0");
        GameObject yanhuaShow = Build.Inactive(Build.Obj("YanhuaShowPanel", over.transform));
        YanhuaShowControll show = Build.Add<YanhuaShowControll>(yanhuaShow);
        tpm.yanhuaShowControll = yanhuaShow;
        show.overManager = tpm.overManager;
        show.yanhua = jc.yanhua;
    }

    /// <summary>
    /// A box 80 by 40 under parent. The button is given script and the name of a method on it as a
    /// plain string, so a misspelt name is not caught here.
    /// </summary>
    static UIButton EzButton(string name, Transform parent, float x, float y, MonoBehaviour script, string method)
    {
        GameObject go = Build.Box(name, parent, x, y, 0, 80, 40, 1);
        UIButton button = Build.Add<UIButton>(go);
        button.scriptWithMethodToInvoke = script;
        button.methodToInvoke = method;
        return button;
    }

    static SpriteText Text(string name, Transform parent, string text)
    {
        // Placed at local z -1, one unit off its parent's plane.
        SpriteText sprite = Build.Add<SpriteText>(Build.Obj(name, parent, 0, 0, -1));
        sprite.Text = text;
        return sprite;
    }

    static TexturePlay Play(GameObject go)
    {
        TexturePlay play = Build.Add<TexturePlay>(go);
        // Two blank textures, with ifplay false, so playback starts off.
        play.textures = new Texture2D[] { new Texture2D(), new Texture2D() };
        play.frame = 5;
        play.ifplay = false;
        return play;
    }
}
