/*
 * Snaps a UIScrollList to whole items after a swipe. A press records the list's ScrollPosition,
 * its ScrollIndex and the mouse position. The release turns the scrolled distance into an item
 * move, animated with easetype. OnEnable resets the list to its first item.
 */
using UnityEngine;

public class ScrollListController : MonoBehaviour {
	public enum ORIENTATION{
		HORIZONTAL,
		VERTICAL
	}
	public EZAnimation.EASING_TYPE easetype = EZAnimation.EASING_TYPE.ExponentialInOut;
	public ORIENTATION orientation;
	
	public UIScrollList scrollList;
	public UISlider sider;
	
	public float itemCount = 0;
	
	int CurrentStoryIndex = 0;
	Vector3 currentMPos;
	float currentValue = 0;
	
	void Update()
	{
		if(Input.GetMouseButtonDown(0)){
			currentValue = scrollList.ScrollPosition;	//按下时非格数
			// The list may have been scrolled by code since the last swipe.
			CurrentStoryIndex = scrollList.ScrollIndex;
			currentMPos = Input.mousePosition;	
			
		}
		if(Input.GetMouseButtonUp(0)){
			
			// ScrollPosition runs from 0 to 1, so one item is 1/(itemCount-1). With 5 items,
			// itemStep is 0.25 and halfStep is 0.125. itemCount must be above 1.
			float sp = scrollList.ScrollPosition - currentValue;	//滚动格数
			Vector3 sp3 = Input.mousePosition - currentMPos; //移动距离
			float itemStep = 1/(itemCount-1);
			float halfStep = 1/(itemCount-1)/2;
			// A release within 10 pixels of the press on both axes counts as a tap and changes
			// nothing.
			if(sp3.x < 10 && sp3.x>-10 && sp3.y<10 && sp3.y>-10){
				
			}else{
				// A swipe of one full item or more jumps whole items and then one more: with
				// itemStep 0.25 and sp 0.6 the index rises by 2, and ScrollRight adds a third if
				// there is room. Between half an item and one item moves a single item; anything
				// less snaps back.
				if(sp>itemStep){
					CurrentStoryIndex = CurrentStoryIndex + (int)(sp/itemStep);
					ScrollRight();
				}else if(sp<-itemStep){
					CurrentStoryIndex = CurrentStoryIndex + (int)(sp/itemStep);
					ScrollLeft();
				}else if(sp>halfStep){
					ScrollRight();
				}else if(sp<-halfStep){
					ScrollLeft();
				}else{
					scrollList.ScrollToItem(CurrentStoryIndex,1,easetype);
				}
			}
		}
	}

	void OnEnable()
	{
		if(scrollList != null && scrollList.Count>0){
			CurrentStoryIndex = 0;
			scrollList.ScrollToItem( CurrentStoryIndex, 0.0f );
		}
	}
	
	void ScrollLeft()
	{
		if ( CurrentStoryIndex > 0 )
		{
			scrollList.ScrollToItem( --CurrentStoryIndex, 1,easetype );
		}
	}
	
	void ScrollRight()
	{
		if ( CurrentStoryIndex < scrollList.Count-1)
		{
			scrollList.ScrollToItem( ++CurrentStoryIndex, 1,easetype );
		}
	}
}
