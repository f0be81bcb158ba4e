// Stands in for the EZ GUI controls (global namespace): UIButton, UIStateToggleBtn, UIPanelTab,
// UISlider, SimpleSprite, SpriteText, and the transition types EZAnimation, EZTransition and
// AnimParams. A small working replacement written from the game's calls; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

// Which collider the mouse is over this frame, worked out once a frame so that every control
// agrees: the active cameras are tried from the highest depth down, and the first whose ray hits
// a collider decides; the nearest hit is the one. Hidden controls let the ray pass, and so does
// a collider that belongs to no control or scroll list (EZ GUI takes input on its own layer only).
public static class UIHits
{
    public const float Distance = 10000f;
    static int frame = -1;
    static Vector3 mouse;
    static bool button;
    static Collider hit;
    static Camera hitCamera;

    public static Collider Collider { get { Refresh(); return hit; } }
    public static Camera Camera { get { Refresh(); return hitCamera; } }

    static void Refresh()
    {
        Vector3 at = Input.mousePosition;
        if (frame == Time.frameCount && at.x == mouse.x && at.y == mouse.y && button == Input.mouseButton) return;
        frame = Time.frameCount;
        mouse = at;
        button = Input.mouseButton;
        hit = null;
        hitCamera = null;
        foreach (Camera cam in Camera.allCameras)
        {
            Collider found = Cast(cam.ScreenPointToRay(at));
            if (found == null) continue;
            hit = found;
            hitCamera = cam;
            return;
        }
    }

    static Collider Cast(Ray ray)
    {
        List<Collider> passed = new List<Collider>();
        try
        {
            while (Physics.Raycast(ray, out RaycastHit h, Distance))
            {
                UIControl control = h.collider.GetComponent<UIControl>();
                if (control != null ? !control.hidden : InList(h.collider.transform)) return h.collider;
                h.collider.enabled = false;
                passed.Add(h.collider);
            }
            return null;
        }
        finally
        {
            foreach (Collider c in passed) c.enabled = true;
        }
    }

    static bool InList(Transform t)
    {
        for (; t != null; t = t.parent) if (t.GetComponent<UIScrollList>() != null) return true;
        return false;
    }

    // Whether t is the given transform or lies below it.
    public static bool IsUnder(Transform t, Transform ancestor)
    {
        for (; t != null; t = t.parent) if (t == ancestor) return true;
        return false;
    }

    // Calls a method by name on a script, private or public, with no argument; a method that
    // returns IEnumerator is started as a coroutine on that script.
    public static void Invoke(MonoBehaviour target, string methodName)
    {
        if (target == null || string.IsNullOrEmpty(methodName)) return;
        MethodInfo method = null;
        for (Type t = target.GetType(); t != null && method == null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == methodName && m.GetParameters().Length == 0 && !m.IsAbstract) { method = m; break; }
        if (method == null)
        {
            Debug.Log("EZ GUI: " + target.GetType().Name + " on " + target.name + " has no method " + methodName);
            return;
        }
        object result;
        try { result = method.Invoke(target, null); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        if (result is IEnumerator routine) target.StartCoroutine(routine);
    }
}

// The part shared by the pressable controls: a press and a release of the left mouse button on
// the control's own collider while it is active, enabled and shown.
public abstract class UIControl : MonoBehaviour
{
    const float TapSlop = 10f;   // pixels a press inside a scroll list may move and still count

    public bool controlIsEnabled = true;
    public bool hidden;
    public string methodToInvoke = "";
    public MonoBehaviour scriptWithMethodToInvoke;

    bool pressed;
    Vector3 pressedAt;

    public virtual void Hide(bool tf)
    {
        hidden = tf;
        if (renderer != null) renderer.enabled = !tf;
    }

    public bool IsHidden() { return hidden; }

    bool UnderMouse
    {
        get
        {
            Collider hit = UIHits.Collider;
            return controlIsEnabled && !hidden && hit != null && hit == collider;
        }
    }

    protected virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            pressed = UnderMouse;
            pressedAt = Input.mousePosition;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            bool tap = pressed && UnderMouse && !DraggedInList();
            pressed = false;
            if (tap) OnTap();
        }
    }

    // A press on a control inside a scroll list that moved far is a drag of the list, not a tap.
    bool DraggedInList()
    {
        Vector3 moved = Input.mousePosition - pressedAt;
        if (Math.Abs(moved.x) < TapSlop && Math.Abs(moved.y) < TapSlop) return false;
        for (Transform t = transform.parent; t != null; t = t.parent)
            if (t.GetComponent<UIScrollList>() != null) return true;
        return false;
    }

    protected virtual void OnTap() { UIHits.Invoke(scriptWithMethodToInvoke, methodToInvoke); }
}

public class UIButton : UIControl
{
    // Transition groups (normal, over, active, disabled), each with four transitions; kept, not played.
    public EZTransitionList[] Transitions = { new EZTransitionList(), new EZTransitionList(), new EZTransitionList(), new EZTransitionList() };
}

// A button with two states; a tap flips the state, then invokes the method.
public class UIStateToggleBtn : UIControl
{
    public int state;

    public int StateNum { get { return state; } }
    public void SetToggleState(int s) { state = s; }

    protected override void OnTap()
    {
        state = state == 0 ? 1 : 0;
        base.OnTap();
    }
}

// A tab: a tap brings in its panel through its panel manager, then invokes the method if set.
public class UIPanelTab : UIControl
{
    public UIPanelManager panelManager;
    public UIPanel panel;
    public float width, height;
    public int state;

    public void SetState(int s) { state = s; }

    protected override void OnTap()
    {
        state = 0;
        if (panelManager != null && panel != null) panelManager.BringIn(panel.name);
        base.OnTap();
    }
}

public class UISlider : MonoBehaviour { }

public class SimpleSprite : MonoBehaviour
{
    public float width, height;
}

public class SpriteText : MonoBehaviour
{
    public string text = "";
    public bool hidden;

    public string Text { get { return text; } set { text = value ?? ""; } }

    public void Hide(bool tf)
    {
        hidden = tf;
        if (renderer != null) renderer.enabled = !tf;
    }

    public bool IsHidden() { return hidden; }
}

public class EZAnimation
{
    public enum ANIM_TYPE { FadeMaterial }
    public enum ANIM_MODE { To, FromTo }
    public enum EASING_TYPE { Linear, QuarticOutIn, ExponentialInOut }

    // The eased fraction for a linear fraction t in 0..1.
    public static float Ease(EASING_TYPE easing, float t)
    {
        t = Mathf.Clamp01(t);
        switch (easing)
        {
            case EASING_TYPE.QuarticOutIn:
                return t < 0.5f ? 0.5f * (1 - Mathf.Pow(1 - 2 * t, 4)) : 0.5f + 0.5f * Mathf.Pow(2 * t - 1, 4);
            case EASING_TYPE.ExponentialInOut:
                if (t <= 0 || t >= 1) return t;
                return t < 0.5f ? 0.5f * Mathf.Pow(2, 20 * t - 10) : 1 - 0.5f * Mathf.Pow(2, 10 - 20 * t);
            default:
                return t;
        }
    }
}

public class AnimParams
{
    public EZAnimation.ANIM_MODE mode;
    public float delay;
    public float duration;
    public EZAnimation.EASING_TYPE easing;
    public Color color;
    public Color color2;
}

// One transition of a control: the animation settings added to it.
public class EZTransition
{
    public readonly List<AnimParams> elements = new List<AnimParams>();

    public AnimParams AddElement(EZAnimation.ANIM_TYPE type)
    {
        AnimParams p = new AnimParams();
        elements.Add(p);
        return p;
    }
}

public class EZTransitionList
{
    public EZTransition[] list = { new EZTransition(), new EZTransition(), new EZTransition(), new EZTransition() };
}
