// Scene 0 (boot) and scene 1 (loading), built in code with just what the scripts look up.
using UnityEngine;

static class BootScenes
{
    // GameInfo (kept across scenes) with GameInfo, PlayInfo and DIY_Plugins, and the Plane.
    public static void Boot()
    {
        GameObject info = Build.Obj("GameInfo");
        Build.Add<GameInfo>(info);
        Build.Add<PlayInfo>(info).url = System.Environment.GetEnvironmentVariable("PLAYLOG_URL") ?? "http://127.0.0.1:5080/Default.aspx";
        Build.Add<DIY_Plugins>(info);
        Build.Sprite("Plane");
    }

    // LoadSceneController with chongzi, which walks one of two paths before the next scene loads.
    public static void Loading()
    {
        GameObject root = Build.Obj("LoadSceneController");
        LoadSceneController controller = Build.Add<LoadSceneController>(root);
        controller.chongzi = Build.Sprite("chongzi", root.transform, -360, 90, -1);
        controller.goGamePath = Path("goGamePoint", root.transform, -360, 0, 360);
        controller.goMainPath = Path("goMainPoint", root.transform, 360, 0, -360);
    }

    static Transform[] Path(string name, Transform parent, params float[] xs)
    {
        Transform[] points = new Transform[xs.Length];
        for (int i = 0; i < xs.Length; i++)
            points[i] = Build.Obj(name + i, parent, xs[i], i == 1 ? -60 : 90, -1).transform;
        return points;
    }
}
