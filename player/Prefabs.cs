// The prefabs under Resources/Prefabs, built in code when first loaded, with blank placeholder art.
using UnityEngine;

static partial class Prefabs
{
    public static void Register()
    {
        Engine.RegisterPrefab("Prefabs/exitDialog", ExitDialog);
        Engine.RegisterPrefab("Prefabs/battleTmpCamera", BattleTmpCamera);
    }

    // Dialogs lie flat in the x-z plane far from the scenes, seen from above by battleTmpCamera.
    public static readonly Vector3 DialogPlace = new Vector3(0, 0, 5000);

    // The exit dialog with its yes and no buttons (planes of 10 x 10 units, scaled).
    static GameObject ExitDialog()
    {
        GameObject root = Build.Obj("exitDialog", null, DialogPlace.x, DialogPlace.y, DialogPlace.z);
        Build.Add<global::ExitDialog>(root);
        Build.Sprite("cover_bg", root.transform).transform.localScale = new Vector3(90, 1, 60);
        foreach (string name in new[] { "yes", "no" })
        {
            GameObject button = Build.Box(name, root.transform, name == "yes" ? -200 : 200, 1, -100, 10, 1, 10);
            button.transform.localScale = new Vector3(36.875f, 1, 19.375f);
        }
        return root;
    }

    // A camera above the dialogs, looking down.
    static GameObject BattleTmpCamera()
    {
        GameObject root = Build.Obj("battleTmpCamera", null, DialogPlace.x, 50, DialogPlace.z);
        root.transform.rotation = Quaternion.Euler(90, 0, 0);
        Camera cam = Build.Add<Camera>(root);
        cam.depth = 10;
        cam.orthographicSize = 300;
        return root;
    }
}
