/// <summary>
/// Builds a UIScrollList at startup and fills it with pages. Each page is a UIListItemContainer
/// holding up to itemMax copies of consecutive containerItems tabs, each linked to upm and to the
/// itemInfoPanels entry of the same index. A sprite sized to the viewable area, with its renderer
/// removed, gives each page its full size. Tabs fill a grid rowMax wide starting from the top-left
/// corner: with rowMax 3, tab j = 4 sits in column 1, row 1.
/// </summary>
public class MyScrollList : UnityEngine.MonoBehaviour {
	
	public UIPanelTab[] containerItems;
	public UIPanel[] itemInfoPanels;
	public UIPanelManager upm;
	
	public UnityEngine.Vector2 ViewableArea;
	
	public float spacing;
	public int itemMax;
	public int rowMax;
	
	// Use this for initialization
	void Start () {
		UIScrollList newList = gameObject.AddComponent<UIScrollList>();
		newList.viewableArea = ViewableArea;
		newList.clipWhenMoving=true;
		for(int i=0; i<containerItems.Length; ){
			UIListItemContainer uiLic = new UnityEngine.GameObject().AddComponent<UIListItemContainer>();
			SimpleSprite spriteTemp = new UnityEngine.GameObject().AddComponent<SimpleSprite>();
			spriteTemp.width=newList.viewableArea.x;
			spriteTemp.height=newList.viewableArea.y;
			spriteTemp.transform.parent = uiLic.transform;
			UnityEngine.Object.Destroy(spriteTemp.renderer);
			for(int j=0; j<itemMax; j++){
				UIPanelTab uiPanelTemp = (UIPanelTab)UnityEngine.Object.Instantiate(containerItems[i]);
				uiPanelTemp.panelManager = upm;
				uiPanelTemp.panel = 	itemInfoPanels[i];
				uiPanelTemp.transform.parent = uiLic.transform;
				uiPanelTemp.transform.localPosition = new UnityEngine.Vector3(j%rowMax*uiPanelTemp.width+j%rowMax*spacing-newList.viewableArea.x/2+uiPanelTemp.width/2,
																	j/rowMax*-uiPanelTemp.height-j/rowMax*spacing+newList.viewableArea.y/2-uiPanelTemp.height/2,0);
				i++;
				if(i>=containerItems.Length){
					break;	
				}
			}
			newList.AddItem(uiLic);
		}
	}
}
