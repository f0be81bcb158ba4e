// Stands in for EZ GUI's UIScrollList and UIListItemContainer: a list of item objects laid out
// along the list, scrolled by code (ScrollListTo, ScrollToItem) or by a mouse drag across it.
using System.Collections.Generic;
using UnityEngine;

public class UIListItemContainer : MonoBehaviour { }

// The items are the list's direct children that carry a UIListItemContainer, in order (other
// children are left alone). Item i sits at i*spacing - ScrollPosition*(Count-1)*spacing along the
// list: its local x, or its local -y when vertical.
public class UIScrollList : MonoBehaviour
{
    public Vector2 viewableArea;
    public bool clipWhenMoving;
    public bool vertical;
    public float itemSpacing;            // 0: the viewable area's length along the list, or 100
    public float scrollPosition;         // 0 shows the first item, 1 the last
    // Invoked when the user has dragged the list and it has come to rest.
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";

    bool dragging, dragged, animating;
    int releasedAt, animIndex;
    Vector3 lastMouse;
    Camera dragCamera;
    float animFrom, animTo, animTime, animElapsed;
    EZAnimation.EASING_TYPE animEasing;

    public float Spacing
    {
        get
        {
            if (itemSpacing > 0) return itemSpacing;
            float area = vertical ? viewableArea.y : viewableArea.x;
            return area > 0 ? area : 100f;
        }
    }

    List<UIListItemContainer> Items()
    {
        List<UIListItemContainer> items = new List<UIListItemContainer>();
        foreach (Transform child in transform)
        {
            UIListItemContainer item = child.GetComponent<UIListItemContainer>();
            if (item != null) items.Add(item);
        }
        return items;
    }

    public int Count { get { return Items().Count; } }

    public UIListItemContainer GetItem(int index)
    {
        List<UIListItemContainer> items = Items();
        return index >= 0 && index < items.Count ? items[index] : null;
    }

    public float ScrollPosition { get { return scrollPosition; } }

    // The item scrolled to: the target of a running ScrollToItem, else the item nearest the position.
    public int ScrollIndex
    {
        get
        {
            if (animating) return animIndex;
            int n = Count;
            if (n <= 1) return 0;
            return Mathf.Clamp((int)System.Math.Floor(scrollPosition * (n - 1) + 0.5f), 0, n - 1);
        }
        set { ScrollToItem(value, 0); }
    }

    public void AddItem(UIListItemContainer item) { AddItem(item.gameObject); }

    public void AddItem(GameObject item)
    {
        if (item.GetComponent<UIListItemContainer>() == null) item.AddComponent<UIListItemContainer>();
        item.transform.SetParent(transform);
        Layout();
    }

    // Copies the prefab as a new last item and returns it.
    public UIListItemContainer CreateItem(GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab);
        if (!go.active) go.SetActiveRecursively(true);
        UIListItemContainer item = go.GetComponent<UIListItemContainer>() ?? go.AddComponent<UIListItemContainer>();
        go.transform.SetParent(transform);
        Layout();
        return item;
    }

    // Takes every item out of the list at once; destroy also destroys them (at the end of the frame).
    public void ClearList(bool destroy)
    {
        foreach (UIListItemContainer item in Items())
        {
            item.transform.SetParent(null);
            if (destroy) Object.Destroy(item.gameObject);
        }
        animating = false;
        scrollPosition = 0;
    }

    public void ScrollListTo(float pos)
    {
        animating = false;
        scrollPosition = pos;
        Layout();
    }

    public void ScrollToItem(int index, float scrollTime) { ScrollToItem(index, scrollTime, EZAnimation.EASING_TYPE.Linear); }

    public void ScrollToItem(int index, float scrollTime, EZAnimation.EASING_TYPE easing)
    {
        int n = Count;
        index = Mathf.Clamp(index, 0, System.Math.Max(n - 1, 0));
        float target = n > 1 ? (float)index / (n - 1) : 0;
        if (scrollTime <= 0)
        {
            ScrollListTo(target);
            return;
        }
        animating = true;
        animIndex = index;
        animFrom = scrollPosition;
        animTo = target;
        animTime = scrollTime;
        animElapsed = 0;
        animEasing = easing;
    }

    public void OnEnable() { Layout(); }

    void Update()
    {
        Drag();
        if (animating)
        {
            animElapsed += Time.deltaTime;
            float f = EZAnimation.Ease(animEasing, animElapsed / animTime);
            scrollPosition = animFrom + (animTo - animFrom) * f;
            if (animElapsed >= animTime) { scrollPosition = animTo; animating = false; }
        }
        Layout();
        // A frame after a drag ends, and once any scroll it started is over, the list is at rest.
        if (dragged && !dragging && !animating && Time.frameCount > releasedAt)
        {
            dragged = false;
            UIHits.Invoke(scriptWithMethodToInvoke, methodToInvoke);
        }
    }

    // A press on the list's own collider or on anything inside it starts a drag; the scroll
    // position moves by the drag distance over the list's length.
    void Drag()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Collider hit = UIHits.Collider;
            dragging = hit != null && UIHits.IsUnder(hit.transform, transform);
            dragCamera = UIHits.Camera;
            lastMouse = Input.mousePosition;
            return;
        }
        if (!dragging) return;
        bool up = !Input.GetMouseButton(0);
        Vector3 mouse = Input.mousePosition;
        int n = Count;
        if (mouse != lastMouse && n > 1 && dragCamera != null)
        {
            Vector3 moved = transform.InverseTransformPoint(dragCamera.ScreenToWorldPoint(mouse))
                - transform.InverseTransformPoint(dragCamera.ScreenToWorldPoint(lastMouse));
            float along = vertical ? -moved.y : moved.x;
            animating = false;
            scrollPosition = Mathf.Clamp01(scrollPosition - along / ((n - 1) * Spacing));
            dragged = true;
        }
        lastMouse = mouse;
        if (up)
        {
            dragging = false;
            releasedAt = Time.frameCount;
        }
    }

    void Layout()
    {
        List<UIListItemContainer> items = Items();
        float spacing = Spacing, offset = scrollPosition * (items.Count - 1) * spacing;
        for (int i = 0; i < items.Count; i++)
        {
            Transform t = items[i].transform;
            Vector3 p = t.localPosition;
            float along = i * spacing - offset;
            t.localPosition = vertical ? new Vector3(p.x, -along, p.z) : new Vector3(along, p.y, p.z);
        }
    }
}
