/// <summary>
/// Scrolls sList steadily at 0.05 per second, wrapping from past 1.4 back to -0.3.
/// </summary>
public class IntroScrollList : UnityEngine.MonoBehaviour {
	
	public UIScrollList sList;
	
	private float pos;
	
	void Update() {
		pos += 0.05f*UnityEngine.Time.deltaTime;
		sList.ScrollListTo(pos);
		if(pos>1.4f){
			pos=-0.3f;
		}
	}
}
