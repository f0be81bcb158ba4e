/*
 * Turns mouse drags on the help panel into page flips over four pages. Update counts frames with
 * movement in each direction while the button is held. After three counted frames in one direction
 * it moves one page, swaps the positions of two item objects and scrolls the list. A flip ends the
 * gesture, so one drag turns at most one page. Releasing the button clears all the counters.
 */
using UnityEngine;

public class helpPlaneController : MonoBehaviour
{
    public UIPanel helpPlane;
    public UIScrollList usList;
    public GameObject[] items;
    private float leftDelta;
    /// <summary>
    /// Last sampled pointer position. It is not reset when the button is pressed, so the first
    /// moving frame of a new drag is measured from where the previous one ended.
    /// </summary>
    private Vector3 pos;
    private bool touchStatus;
    private int nextCount;
    private int prevCount;
    private int pageItem;
    private int pageCount;
    private Vector3 itemPos;
    void Start()
    {
        pageCount = 4;
        nextCount = 0;
        prevCount = 0;
        pageItem = 0;
        touchStatus = false;
        pos = Vector3.zero;
    }
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            touchStatus = true;
        }
        if (touchStatus)
        {
            if (Input.mousePosition != pos)
            {
                // Positive leftDelta means the pointer moved left, which counts toward the next page.
                leftDelta = pos.x - Input.mousePosition.x;
                pos = Input.mousePosition;
                // Zero movement along x still counts toward prevCount.
                if (leftDelta > 0)
                {
                    nextCount++;
                }
                else
                {
                    prevCount++;
                }
                // The two counters are separate, so frames do not have to come in a row. For
                // example, left, right, left, left gives nextCount 3 and flips forward.
                if (nextCount > 2)
                {
                    print("DD");
                    nextCount = 0;
                    if (pageItem < pageCount - 1)
                    {
                        pageItem++;
                        itemPos = items[0].transform.position;
                        // Going forward swaps items[0] with items[pageItem]. Going back swaps
                        // items[0] with items[pageItem + 1], which undoes the last forward swap;
                        // for example, 0→1 and then 1→0 swap items[0] and items[1] twice.
                        items[0].transform.position = items[pageItem].transform.position;
                        items[pageItem].transform.position = itemPos;
                    }
                    // This runs even at the last page, so the list scrolls back to the current
                    // page.
                    usList.ScrollToItem(pageItem, 1);
                    touchStatus = false;
                }
                if (prevCount > 2)
                {
                    print("AD");
                    prevCount = 0;
                    if (pageItem > 0)
                    {
                        pageItem--;
                        itemPos = items[0].transform.position;
                        items[0].transform.position = items[pageItem + 1].transform.position;
                        items[pageItem + 1].transform.position = itemPos;
                    }
                    usList.ScrollToItem(pageItem, 1);
                    touchStatus = false;
                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            touchStatus = false;
            leftDelta = 0;
            nextCount = 0;
            prevCount = 0;

        }
    }
}
