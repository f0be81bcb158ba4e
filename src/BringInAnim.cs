/// <summary>
/// After one second, slides this object by amount over one second.
/// </summary>
public class BringInAnim : UnityEngine.MonoBehaviour {
	
	public UnityEngine.Vector3 amount;
	
	void Start () {
		iTween.MoveAdd(this.gameObject,iTween.Hash("amount",amount,"delay",1,"time",1));
	}
}
