// Scene 2, the main menu, built in code with just what the menu's scripts look up.
// One camera tagged MainCamera looks along +z and sees x ±480, y ±320 (orthographicSize 320), so
// the places the scripts fix (bg2 at (14,0,1), Star buttons at y -265 and -190) are in view. The
// tab panels lie at z 0, the layer-1 panels at z -3, the layer-2 panel at z -6 and the exit cover
// at z -10, so a nearer panel's controls take the tap.
using UnityEngine;

static class MenuScene
{
    public static void Register()
    {
        Engine.RegisterScene(2, Menu);
        // The insect book's tabs, which MyScrollList copies into its pages.
        for (int i = 0; i < 3; i++)
        {
            string tab = "insectTab" + i;
            Engine.RegisterPrefab("Prefabs/" + tab, () => Tab(tab, null, 0, null, null).gameObject);
        }
    }

    static void Menu()
    {
        GameObject cam = Build.Obj("menuCamera", null, 0, 0, -20);
        cam.tag = "MainCamera";
        Build.Add<Camera>(cam).orthographicSize = 320;

        GameObject root = Build.Obj("MainMenu");
        MainMenuController menu = Build.Add<MainMenuController>(root);
        UIPanelManager tabs = Build.Add<UIPanelManager>(Build.Obj("mainTabManager", root.transform));
        UIPanelManager layer1 = Build.Add<UIPanelManager>(Build.Obj("layer1PanelManager", root.transform, 0, 0, -3));
        UIPanelManager layer2 = Build.Add<UIPanelManager>(Build.Obj("layer2PanelManager", root.transform, 0, 0, -6));
        menu.mainTabManager = tabs;
        menu.layer1PanelManager = layer1;
        menu.layer2PanelManager = layer2;

        // Sounds the setup panel drives, the exit dialog's cover, and what the store's getCoin
        // callback needs in any scene (guiFunctions, whose Start reads HUD).
        AudioSource music = Build.Add<AudioSource>(Build.Obj("backgroundMusic"));
        AudioSource click = Build.Add<AudioSource>(Build.Obj("buttonClickSound"));
        AudioSource buy = Build.Add<AudioSource>(Build.Obj("buyClickSound"));
        GameObject quitCover = Build.Obj("QuitCoverBg");
        Build.Add<UIButton>(Build.Box("quitCover", quitCover.transform, 0, 0, -10, 960, 640, 1)).gameObject.active = false;
        Build.Add<GUIText>(Build.Obj("HUD"));
        Build.Add<GUIFunctions>(Build.Obj("guiFunctions"));

        Header(menu, tabs);
        SceneSelect(menu, tabs, layer1, layer2);
        Strengthen(menu, tabs, layer1, layer2);
        Home(menu, tabs, layer1);
        Credits(menu, tabs);
        Help(menu, tabs);
        Iap(menu, tabs);
        Transform share = Panel("SharePanel", tabs);
        Button("shareBack", share, -400, 270, menu, "BringInHeaderPanel");
        BringInAnim anim = Build.Add<BringInAnim>(Build.Sprite("shareCard", share, 0, 400, 0));
        anim.amount = new Vector3(0, -400, 0);
        Setup(menu, layer1, music, click, buy);

        foreach (Transform manager in new[] { tabs.transform, layer1.transform, layer2.transform })
            foreach (Transform panel in manager)
                if (panel.name != "HeaderPanel") panel.gameObject.SetActiveRecursively(false);
    }

    // The header: the turning ring of five buttons (scene select, strengthen, home, help, credits)
    // with its drag area bg, the artwork bg2, and the effect buttons: IAP, setup and share are Star
    // buttons and keep their colliders; the glow is an effect whose collider the menu turns off.
    static void Header(MainMenuController menu, UIPanelManager tabs)
    {
        Transform header = Build.Obj("HeaderPanel", tabs.transform).transform;
        Build.Add<UIPanel>(header.gameObject);
        menu.bg2 = Build.Sprite("bg2", header, 14, 430, 1);

        GameObject ring = Build.Obj("introCircle", header, 0, 40, 0);
        IntroductionCircle circle = Build.Add<IntroductionCircle>(ring);
        Build.Box("bg", ring.transform, 0, 0, 0, 260, 260, 1);
        string[] methods = { "BringInSceneSelectPanel", "BringInStrengthenPanel", "BringInHomePanel", "BringInHelpPanel", "BringInCreditPanel" };
        GameObject[] buttons = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            float angle = (90 - 72 * i) * Mathf.Deg2Rad;
            buttons[i] = Button("cBtn" + (i + 1), ring.transform, 200 * Mathf.Cos(angle), 200 * Mathf.Sin(angle), menu, methods[i]).gameObject;
            Build.Sprite("icon", buttons[i].transform);
            Build.Sprite("label", buttons[i].transform, 0, -50, 0);
        }
        circle.cBtn1 = buttons[0];
        circle.cBtn2 = buttons[1];
        circle.cBtn3 = buttons[2];
        circle.cBtn4 = buttons[3];
        circle.cBtn5 = buttons[4];

        UIButton iap = Button("iapBtn", header, 240, -265, menu, "BringInIAPPanel");
        UIButton setup = Button("setupBtn", header, 320, -265, menu, "BringInSetupPanel");
        UIButton share = Button("shareBtn", header, 400, -265, menu, "BringInSharePanel");
        menu.effectBtns = new[] { iap, setup, share, Button("logoGlow", header, -320, 240, null, "") };
        iap.tag = setup.tag = share.tag = "Star";
    }

    // Scene select: five scene cards (btn, sceneinfo, lock) in a list that snaps to whole cards,
    // the page dots, six blinking arrows and back; and the buy card and "not enough gold" panels.
    static void SceneSelect(MainMenuController menu, UIPanelManager tabs, UIPanelManager layer1, UIPanelManager layer2)
    {
        Transform panel = Panel("SceneSelectPanel", tabs);
        UIScrollList list = List("sceneList", panel, 0, 20, false, 600);
        BoxCollider swipeArea = Build.Add<BoxCollider>(list.gameObject);
        swipeArea.size = new Vector3(960, 400, 1);
        swipeArea.center = new Vector3(0, 0, 2);   // behind the cards' buttons, which the menu puts at z 0
        list.scriptWithMethodToInvoke = menu;
        list.methodToInvoke = "CheckScroll";
        for (int i = 0; i < 5; i++)
        {
            Transform item = Item("scene" + (i + 1), list);
            Button("btn", item, 0, -34, null, "", 240, 300);
            Build.Sprite("sceneinfo", item, 0, 60, 0);
            Build.Sprite("lock", item, 0, 0, -2);
        }
        menu.sceneScrollList = list;
        menu.scene1 = list.GetItem(0).transform;
        menu.btn = menu.scene1.Find("btn");
        ScrollListController snap = Build.Add<ScrollListController>(list.gameObject);
        snap.scrollList = list;
        snap.itemCount = 5;
        menu.dianSelector = Selector("dian", panel, 0, -250, 5);
        fadeDirectionButton arrows = Build.Add<fadeDirectionButton>(Build.Obj("arrows", panel));
        arrows.fadeBtns = new UIButton[6];
        for (int i = 0; i < 6; i++)
            arrows.fadeBtns[i] = Build.Add<UIButton>(Build.Sprite("arrow" + i, arrows.transform, i < 3 ? -440 : 440, 60 - 60 * (i % 3), 0));
        Button("sceneBack", panel, -400, 270, menu, "BringInHeaderPanel");

        Transform card = Panel("BuyScenePanel", layer1);
        menu.buySceneBeishu = Digits("multiple", card, 0, 80, 2);
        menu.buySceneNeedGold = Digits("needGold", card, 0, -40, 5);
        menu.buyCardInfoSelector = Selector("buyCardInfo", card, 0, 200, 5);
        Button("buyBtn", card, -100, -200, menu, "BuyScene");
        Button("buyClose", card, 100, -200, menu, "CloseBuyCardPanel");

        Transform unBuy = Panel("UnBuyPanel", layer2);
        Button("unBuyClose", unBuy, 0, -100, menu, "CloseUnBuyPanel");
    }

    // Strengthen: the gold and back (which the upgrade page points at the weapon list), the weapon
    // list (updateBtn and level per weapon) and the upgrade page.
    static void Strengthen(MainMenuController menu, UIPanelManager tabs, UIPanelManager layer1, UIPanelManager layer2)
    {
        Transform panel = Panel("StrengthenPanel", tabs);
        menu.curMoney = Text("strengthenGold", panel, 300, 270);
        menu.back = Button("strengthenBack", panel, -400, 270, menu, "BringInHeaderPanel");

        Transform weapons = Panel("WeaponPanel", layer1);
        WeaponController list = Build.Add<WeaponController>(weapons.gameObject);
        list.layer1PanelManager = layer1;
        list.scrolllist = List("weaponList", weapons, 0, 180, true, 120);
        for (int i = 0; i < 4; i++)
        {
            Transform unlock = Build.Obj("unlock", Item("weapon" + i, list.scrolllist)).transform;
            Button("updateBtn", unlock, 0, 0, null, "", 300, 100);
            Text("level", unlock, -200, 0);
        }
        menu.weaponController = list;

        Transform page = Panel("UpdateWeaponPanel", layer1);
        UpdateWeaponController upgrade = Build.Add<UpdateWeaponController>(page.gameObject);
        upgrade.layer1PanelManager = layer1;
        upgrade.layer2PanelManager = layer2;
        upgrade.weaponController = list;
        upgrade.curMoney = menu.curMoney;
        upgrade.curlevel = Text("curLevel", page, -150, 100);
        upgrade.nextlevel = Text("nextLevel", page, 150, 100);
        upgrade.needMenoy = Text("needMoney", page, 0, 0);
        upgrade.maxNum = Text("consume", page, 0, -60);
        upgrade.infoSelector = Selector("weaponInfo", page, 0, 180, 4);
        upgrade.querenBtn = Button("upgradeBtn", page, -100, -200, upgrade, "UpdateWeaponLevel");
        Button("upgradeClose", page, 100, -200, upgrade, "QuitPanel");
        upgrade.back = menu.back;
        upgrade.shengjichenggong = Build.Sprite("upgradeDone", page, 0, 0, -2);
        upgrade.shengjichenggong.transform.localScale = Vector3.zero;
        upgrade.bgCover = Build.Sprite("upgradeCover", page, 0, -100, 1);
        list.uwController = upgrade;
    }

    // Home: the achievement, rank and illustration tabs over the layer-1 panels achPanel (a lock and
    // an unlock picture per prize), tujianPanel (29 illustrations with locks, and the insect book,
    // a paged grid of info tabs copied from three tab prefabs) and rankPanel (the rank list, and
    // the button for times).
    static void Home(MainMenuController menu, UIPanelManager tabs, UIPanelManager layer1)
    {
        Transform panel = Panel("HomePanel", tabs);
        HomePlaneController home = Build.Add<HomePlaneController>(panel.gameObject);
        home.layer1PanelManager = layer1;
        Transform ach = Panel("achPanel", layer1), tujian = Panel("tujianPanel", layer1), rank = Panel("rankPanel", layer1);
        menu.achtab = Tab("achTab", panel, -200, ach, layer1);
        menu.rantab = Tab("rankTab", panel, 0, null, null);
        menu.rantab.scriptWithMethodToInvoke = home;
        menu.rantab.methodToInvoke = "BringInRankPanel";
        menu.tujiantab = Tab("tujianTab", panel, 200, tujian, layer1);
        Button("homeBack", panel, -420, 270, menu, "BringInHeaderPanel");

        home.achScrollList = List("achList", ach, 0, 0, false, 0);
        Transform prizes = Item("achPage", home.achScrollList);
        for (int i = 0; i < 8; i++)
        {
            Build.Sprite("bug" + i + "lock", prizes, -315 + 90 * i, 0, -1);
            Build.Sprite("bug" + i + "unlock", prizes, -315 + 90 * i, 0, -1);
        }

        home.tujianScrollList = List("tujianList", tujian, 0, 100, false, 0);
        for (int i = 0; i < 29; i++)
            Build.Sprite("lock", Build.Sprite("tujian" + i, home.tujianScrollList.transform, -360 + 80 * (i % 10), 60 - 80 * (i / 10), 0).transform, 0, 0, -1);
        MyScrollList book = Build.Add<MyScrollList>(Build.Obj("insectBook", tujian, 0, -220, 0));
        UIPanelManager info = Build.Add<UIPanelManager>(Build.Obj("insectInfoManager", tujian, 300, -220, 0));
        book.containerItems = new UIPanelTab[3];
        book.itemInfoPanels = new UIPanel[3];
        for (int i = 0; i < 3; i++)
        {
            book.containerItems[i] = ((GameObject)Resources.Load("Prefabs/insectTab" + i)).GetComponent<UIPanelTab>();
            book.containerItems[i].width = 80;
            book.containerItems[i].height = 60;
            book.itemInfoPanels[i] = Build.Add<UIPanel>(Build.Sprite("insectInfo" + i, info.transform));
        }
        book.upm = info;
        book.ViewableArea = new Vector2(300, 100);
        book.spacing = 10;
        book.itemMax = 3;
        book.rowMax = 3;

        home.rankScrollList = List("rankList", rank, 0, 150, true, 50);
        GameObject item = Build.Obj("rankItem");
        Build.Sprite("no", item.transform, -300, 0, 0);
        Build.Sprite("gold", item.transform, -200, 0, 0);
        Text("total", item.transform, 0, 0);
        Text("date", item.transform, 250, 0);
        item.SetActiveRecursively(false);
        home.rankItem = item;
        home.totalTexts = Textures("rankNo", 10);
        home.goldTexts = Textures("rankGold", 3);
        home.ss = "min";
        Button("rankTimeBtn", rank, 300, -250, home, "InitRankTime");
    }

    // Credits: the intro list that scrolls by itself, its show/hide button, and back.
    static void Credits(MainMenuController menu, UIPanelManager tabs)
    {
        Transform panel = Panel("CreditPanel", tabs);
        CreditPlaneController credits = Build.Add<CreditPlaneController>(panel.gameObject);
        credits.creditPlane = panel.GetComponent<UIPanel>();
        UIScrollList intro = List("introList", panel, 0, 200, true, 60);
        for (int i = 0; i < 6; i++) Build.Sprite("intro" + i, Item("introItem" + i, intro));
        Build.Add<IntroScrollList>(intro.gameObject).sList = intro;
        credits.introList = intro.gameObject;
        Button("creditToggle", panel, 300, -270, credits, "changeStatus");
        Button("creditBack", panel, -400, 270, menu, "BringInHeaderPanel");
    }

    // Help: four pages in a list that a drag flips, and back.
    static void Help(MainMenuController menu, UIPanelManager tabs)
    {
        Transform panel = Panel("HelpPanel", tabs);
        helpPlaneController help = Build.Add<helpPlaneController>(panel.gameObject);
        help.helpPlane = panel.GetComponent<UIPanel>();
        help.usList = List("helpList", panel, 0, 0, false, 600);
        help.items = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            help.items[i] = Item("helpItem" + i, help.usList).gameObject;
            Build.Sprite("helpPage" + i, help.items[i].transform);
        }
        Button("helpBack", panel, -400, 270, menu, "BringInHeaderPanel");
    }

    // IAP: eight purchase buttons, the cover shown while the store works, its animated icon, back.
    static void Iap(MainMenuController menu, UIPanelManager tabs)
    {
        Transform panel = Panel("IAPPanel", tabs);
        IAPInvoking store = Build.Add<IAPInvoking>(panel.gameObject);
        string[] names = { "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight" };
        for (int i = 0; i < 8; i++)
            Button("purchase" + names[i], panel, -300 + 200 * (i % 4), i < 4 ? 100 : -100, store, "purchase" + names[i], 160, 150);
        store.coverbg = menu.coverbg = Build.Sprite("iapCover", panel, 0, 0, -2).transform;
        store.coverbg.localScale = Vector3.zero;
        store.tubiao = menu.tubiao = Build.Add<TexturePlay>(Build.Sprite("iapIcon", panel, 0, 240, 0));
        store.tubiao.textures = Textures("iapIcon", 4);
        store.tubiao.ifplay = false;
        Button("iapBack", panel, -400, 270, menu, "BringInHeaderPanel");
    }

    // Setup: the notification and tutorial buttons with their ticks, the music and sound toggles,
    // and close, which returns to the header (and so shows bg2 again).
    static void Setup(MainMenuController menu, UIPanelManager layer1, AudioSource music, AudioSource click, AudioSource buy)
    {
        Transform panel = Panel("SetupPanel", layer1);
        SetupPlaneController setup = Build.Add<SetupPlaneController>(panel.gameObject);
        Button("informBtn", panel, -150, 100, setup, "InFormSetting");
        setup.informgou = Build.Sprite("informCheck", panel, -150, 100, -2);
        Button("tutorialBtn", panel, 150, 100, setup, "TutorialSetting");
        setup.tutorialgou = Build.Sprite("tutorialCheck", panel, 150, 100, -2);
        setup.musicBtn = Control<UIStateToggleBtn>("musicBtn", panel, -150, -50, setup, "BackgroundMusicSetting", 80, 50);
        setup.soundBtn = Control<UIStateToggleBtn>("soundBtn", panel, 150, -50, setup, "SoundSetting", 80, 50);
        setup.bgCover = Build.Sprite("setupCover", panel);
        setup.backgroundMusic = music;
        setup.buttonClickSound = click;
        setup.buyClickSound = buy;
        Button("setupClose", panel, 0, -220, menu, "BringInHeaderPanel");
        menu.setupPlaneController = setup;
    }

    static Transform Panel(string name, UIPanelManager manager)
    {
        GameObject panel = Build.Obj(name, manager.transform);
        Build.Add<UIPanel>(panel);
        return panel.transform;
    }

    static T Control<T>(string name, Transform parent, float x, float y, MonoBehaviour target, string method, float w, float h) where T : UIControl
    {
        T control = Build.Add<T>(Build.Box(name, parent, x, y, -1, w, h, 1));
        control.scriptWithMethodToInvoke = target;
        control.methodToInvoke = method;
        return control;
    }

    static UIButton Button(string name, Transform parent, float x, float y, MonoBehaviour target, string method, float w = 80, float h = 60)
    {
        return Control<UIButton>(name, parent, x, y, target, method, w, h);
    }

    static UIPanelTab Tab(string name, Transform parent, float x, Transform panel, UIPanelManager manager)
    {
        UIPanelTab tab = Control<UIPanelTab>(name, parent, x, 270, null, "", 120, 60);
        tab.panelManager = manager;
        tab.panel = panel == null ? null : panel.GetComponent<UIPanel>();
        return tab;
    }

    static SpriteText Text(string name, Transform parent, float x, float y)
    {
        return Build.Add<SpriteText>(Build.Sprite(name, parent, x, y, -1));
    }

    static UIScrollList List(string name, Transform parent, float x, float y, bool vertical, float spacing)
    {
        UIScrollList list = Build.Add<UIScrollList>(Build.Obj(name, parent, x, y, 0));
        list.vertical = vertical;
        list.itemSpacing = spacing;
        list.viewableArea = new Vector2(960, 480);
        return list;
    }

    static Transform Item(string name, UIScrollList list)
    {
        GameObject item = Build.Obj(name, list.transform);
        Build.Add<UIListItemContainer>(item);
        return item.transform;
    }

    // An ImagerSelector over count pictures in a row.
    static ImagerSelector Selector(string name, Transform parent, float x, float y, int count)
    {
        GameObject go = Build.Obj(name, parent, x, y, -1);
        for (int i = 0; i < count; i++) Build.Sprite(name + i, go.transform, 40 * i - 20 * (count - 1), 0, 0);
        return Build.Add<ImagerSelector>(go);
    }

    // A row of digit wheels, the ones digit (numbers[0]) on the right.
    static NumberPulleyControl Digits(string name, Transform parent, float x, float y, int count)
    {
        NumberPulleyControl control = Build.Add<NumberPulleyControl>(Build.Obj(name, parent, x, y, -1));
        control.numbers = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            control.numbers[i] = Build.Sprite(name + i, control.transform, 20 * (count - 1) - 40 * i, 0, 0);
            Build.Add<NumberPulley>(control.numbers[i]);
        }
        return control;
    }

    static Texture2D[] Textures(string name, int count)
    {
        Texture2D[] textures = new Texture2D[count];
        for (int i = 0; i < count; i++) textures[i] = new Texture2D { name = name + i };
        return textures;
    }
}
