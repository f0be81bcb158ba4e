// Helpers of the start for putting scenes and prefabs together in code, with blank placeholder art.
using UnityEngine;

static class Build
{
    // A game object under a parent (or at the root), at a local position.
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // An object with a renderer (blank art).
    public static GameObject Sprite(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = Obj(name, parent, x, y, z);
        go.AddComponent<Renderer>();
        return go;
    }

    // An object with a renderer and a box collider of the given size.
    public static GameObject Box(string name, Transform parent, float x, float y, float z, float sx, float sy, float sz)
    {
        GameObject go = Sprite(name, parent, x, y, z);
        go.AddComponent<BoxCollider>().size = new Vector3(sx, sy, sz);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    public static GameObject Inactive(GameObject go)
    {
        go.active = false;
        return go;
    }
}
