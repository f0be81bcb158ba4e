// The battle's prefabs under Resources/Prefabs (pools, path data, dialogs, tips and effects), built in
// code when first loaded, with blank placeholder art. Places are in the battle's world: the battle
// camera looks down -y from y 90 and shows x ±150·aspect, z ±100; the tank area is z < -75.
using UnityEngine;

static class BattlePrefabs
{
    public const int Locuses = 66, Queues = 13;

    public static void Register()
    {
        // ObjectsStacks pools ("insect" is never popped and may be missing).
        Prefab("insects", () => Tagged(Script<Insects>(Build.Obj("insects")), "Insects"));
        Prefab("net", Net);
        Prefab("coin", Coin);
        Prefab("explosion", () => Script<Explosion>(Build.Sprite("explosion")));
        Prefab("weaponBase", () => Tagged(Script<Weapon>(Build.Box("weaponBase", null, 0, 0, 0, 1, 20, 1)), "Weapon"));
        Prefab("raisingNums", () => Script<RaisingNums>(Build.Obj("raisingNums")));
        Prefab("newInsect", () => Tagged(Script<SingleInsect>(Build.Box("newInsect", null, 0, 0, 0, 1, 20, 1)), "Insect"));
        Prefab("raisingNum", () => Build.Sprite("raisingNum"));
        Prefab("sparkleStars", () => Script<ParticleAutoDie>(Build.Sprite("sparkleStars")));
        Prefab("paopao", () => Script<PaoPao>(Build.Sprite("paopao")));

        // Path data of QueueAndLocus.
        for (int i = 0; i < Locuses; i++)
        {
            int n = i;
            Prefab("Locuses/locus" + n.ToString("00"), () => Locus(n));
        }
        for (int i = 0; i < Queues; i++)
        {
            int n = i;
            Prefab("Queues/" + n.ToString("00"), () => Queue(n));
        }

        // HUD prefabs made through GUIFunctions.CreateUIPrefab, and the other battle UI.
        Prefab("hand", () => Script<Hand>(Flat(Build.Sprite("hand", null, -136, 30, -103), 20, 20)));
        Prefab("noMoney", NoMoney);
        Prefab("superWords", () => Script<SuperWords>(Build.Sprite("superWords", null, 0, 55, 20)));
        Prefab("inGameTipsP", () => Panel<InGameTips>("inGameTipsP", "inGameTips", 0, 130));
        Prefab("getHonor", () => Panel<GetHonor>("getHonor", "ch2", 0, 0));
        Prefab("honorTipsP", () => Panel<honorTips>("honorTipsP", "honorTips", -100, 110));
        Prefab("pauseDialog", PauseDialog);
        Prefab("blackCover", () => Build.Sprite("blackCover", null, 0, 50, 0));

        // The tutorial.
        Prefab("help", Help);
        Prefab("helpTipsPanel", () => Digits(Build.Obj("helpTipsPanel"), "helpTipsNum"));
        Prefab("helpHalo", () => Script<HelpHalo>(Build.Sprite("helpHalo", null, 0, 35, 0)));
        Prefab("helpHand", () => Script<HelpHand>(Flat(Build.Sprite("helpHand"), 20, 20)));
        Prefab("helpShowGettingP", () => Digits(Script<HelpShowGetting>(Build.Sprite("helpShowGettingP", null, 0, 50, 20)), "helpGettingNum"));
        Prefab("helpCanShoot", () => Script<FadeDestroy>(Build.Sprite("helpCanShoot", null, 0, 50, -40)));

        // Weapon change tips, weapons.
        for (int i = 0; i < 4; i++) Tips("weaponName" + i);
        foreach (string s in new[] { "weaponBetUp1", "weaponBetDown1", "weaponBetUp5", "weaponBetDown5" }) Tips(s);
        Prefab("aimer", () => Script<Aimer>(Flat(Build.Sprite("aimer", null, 0, 28, 0), 32, 32)));
        Prefab("lazerP", Lazer);

        // Level 3.
        Prefab("platform", () => Flat(Build.Sprite("platform"), 30, 30));
        Prefab("spider", () => Tagged(Script<Spider>(Flat(Build.Box("spider", null, 0, 0, 0, 1, 1, 1), 24, 20)), "SimpleButton"));
        Prefab("fall", () => Script<Fall>(Flat(Build.Sprite("fall", null, 0, -10, 60), 60, 80)));

        // Tasks.
        Prefab("taskPanel", () => Children(Script<TaskPanel>(Build.Obj("taskPanel", null, 0, 40, 120)),
            "taskInsectNum0", "taskInsectNum1", "taskInsectNum2", "taskInsectNum3", "taskInsectNum4", "taskInsectAnim"));
        Prefab("taskShow", TaskShow);

        // Gold box, freezes, chains.
        Prefab("GoldBoxTips", () => Children(Script<GoldBoxTips>(Build.Obj("GoldBoxTips")), "jbp"));
        Prefab("goldBox", () => Script<GoldBox>(Flat(Build.Sprite("goldBox", null, 0, 30, 0), 60, 60)));
        Prefab("goldPoilt", () => Script<GoldPoilt>(Flat(Build.Sprite("goldPoilt", null, 0, 30, -70), 40, 20)));
        Prefab("circle", () => Tagged(Script<Circle>(Build.Sprite("circle")), "Circle"));
        Prefab("leaderLight", () => Script<LeaderLight>(Build.Sprite("leaderLight")));
        Prefab("lineHalo", () => Tagged(Script<LineHalo>(Build.Sprite("lineHalo")), "LineHalo"));
        Prefab("lineLazer", () => Tagged(Children(Script<LineLazer>(Build.Obj("lineLazer")), "lineLazerS"), "LineLazer"));
        foreach (string s in new[] { "goldPoiltTips", "boxBugDouble", "boxBugSmall", "boxBugBig", "yanhua" })
        {
            string name = s;
            Prefab(name, () => Script<FadeDestroy>(Build.Sprite(name, null, 0, 50, 0)));
        }
    }

    static void Prefab(string name, System.Func<GameObject> build) { Engine.RegisterPrefab("Prefabs/" + name, build); }

    static GameObject Script<T>(GameObject go) where T : Component
    {
        go.AddComponent<T>();
        return go;
    }

    static GameObject Tagged(GameObject go, string tag)
    {
        go.tag = tag;
        return go;
    }

    // A flat sprite of w x h units in the x-z plane.
    static GameObject Flat(GameObject go, float w, float h)
    {
        go.transform.localScale = new Vector3(w, 1, h);
        return go;
    }

    static GameObject Children(GameObject root, params string[] names)
    {
        for (int i = 0; i < names.Length; i++) Build.Sprite(names[i], root.transform, i * 10 - 20, 1, 0);
        return root;
    }

    static GameObject Digits(GameObject root, string prefix)
    {
        return Children(root, prefix + 0, prefix + 1, prefix + 2, prefix + 3);
    }

    // A TinyGButton: a plane of w x h units with a collider, which the battle camera's ray hits.
    public static GameObject Button(string name, Transform parent, float x, float y, float z, float w, float h)
    {
        GameObject go = Flat(Build.Box(name, parent, x, y, z, 1, 1, 1), w, h);
        go.AddComponent<TinyGButton>();
        return go;
    }

    // A panel with a script at the root and one renderer child.
    static GameObject Panel<T>(string name, string child, float x, float z) where T : Component
    {
        GameObject root = Script<T>(Build.Obj(name, null, x, 60, z));
        Flat(Build.Sprite(child, root.transform), 100, 40);
        return root;
    }

    static void Tips(string name)
    {
        Prefab(name, () => Tagged(Script<WeaponChangeTips>(Flat(Build.Sprite(name, null, 0, 40, -60), 40, 12)), "ChangeTips"));
    }

    // A locus: a closed loop of 9 points across the field, its centre and size varying with the number.
    static GameObject Locus(int n)
    {
        GameObject root = Build.Obj("locus" + n.ToString("00"));
        float cx = (n * 37) % 81 - 40, cz = (n * 23) % 41 - 10, rx = 50 + (n % 5) * 10, rz = 30 + (n % 3) * 10;
        float start = n * 40 * Mathf.Deg2Rad, turn = n % 2 == 0 ? 1 : -1;
        for (int j = 0; j < 9; j++)
        {
            float a = start + turn * j * Mathf.PI / 4;
            Build.Obj(j.ToString("00"), root.transform, cx + rx * Mathf.Cos(a), 0, cz + rz * Mathf.Sin(a));
        }
        return root;
    }

    // A queue formation: member offsets in a row (odd numbers) or a V (even numbers), 3 to 7 members.
    static GameObject Queue(int n)
    {
        GameObject root = Build.Obj(n.ToString("00"));
        int count = 3 + n % 5;
        for (int j = 0; j < count; j++)
        {
            float side = j - (count - 1) / 2f;
            Build.Obj(j.ToString("00"), root.transform, side * 14, 0, n % 2 == 0 ? -Mathf.Abs(side) * 10 : 0);
        }
        return root;
    }

    static GameObject Net()
    {
        GameObject go = Script<Net>(Build.Box("net", null, 0, 4, 0, 0.75f, 32, 0.75f));
        return go;
    }

    static GameObject Coin()
    {
        GameObject root = Build.Obj("coin");
        Script<global::Coin>(Flat(Build.Sprite("coinSprite", root.transform), 16, 16));
        return root;
    }

    // The no-money notice in the middle of the field, with its iap2 button.
    static GameObject NoMoney()
    {
        GameObject root = Script<global::NoMoney>(Flat(Build.Sprite("noMoney", null, 0, 50, 10), 160, 60));
        Button("iap2", root.transform, 0, 2, -0.4f, 0.25f, 0.3f);
        return root;
    }

    // The pause dialog: music and sound toggles, resume and menu.
    static GameObject PauseDialog()
    {
        GameObject root = Script<global::PauseDialog>(Build.Sprite("pauseDialog", null, 0, 60, 0));
        Button("music", root.transform, -40, 1, 25, 30, 20);
        Button("sound", root.transform, 40, 1, 25, 30, 20);
        Button("resume", root.transform, -40, 1, -25, 30, 20);
        Button("menu", root.transform, 40, 1, -25, 30, 20);
        return root;
    }

    // The help panel: six texts and helpNext; it slides between z 160 (up) and z 0 (down).
    static GameObject Help()
    {
        GameObject root = Script<HelpManager>(Build.Obj("help", null, 0, 0, 160));
        for (int i = 0; i < 6; i++) Flat(Build.Sprite("helpText" + i, root.transform, 0, 45, 40), 220, 50);
        Button("helpNext", root.transform, 110, 46, 20, 30, 16);
        return root;
    }

    // The task's show; its win mark stays hidden until the task is done.
    static GameObject TaskShow()
    {
        GameObject root = Children(Script<TaskShow>(Build.Obj("taskShow", null, -120, 30, 60)),
            "taskInectIcon", "taskTime0", "taskTime1", "taskComplete", "time", "taskNum0", "taskNum1", "taskNum2", "taskNum3");
        root.transform.Find("taskComplete").renderer.enabled = false;
        return root;
    }

    // The super laser: a beam along +z from the tank, whose root collider grows with it.
    static GameObject Lazer()
    {
        GameObject root = Script<global::Lazer>(Build.Obj("lazerP", null, 0, -4, -87));
        BoxCollider box = root.AddComponent<BoxCollider>();
        box.size = new Vector3(20, 40, 400);
        box.center = new Vector3(0, 0, 200);
        Flat(Build.Sprite("lazer", root.transform, 0, 0, 200), 20, 400);
        root.transform.localScale = new Vector3(1, 1, 0.01f);
        return root;
    }
}
