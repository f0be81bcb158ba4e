/// <summary>
/// Shows the child at index at full scale and shrinks every other child to zero scale.
/// </summary>
public class ImagerSelector : UnityEngine.MonoBehaviour {
	
	
	public void ImagerSelect(int index){
		for(int i=0; i<this.transform.GetChildCount(); i++){
			if(index==i){
				this.transform.GetChild(i).localScale = new UnityEngine.Vector3(1,1,1);
			}else{
				this.transform.GetChild(i).localScale = new UnityEngine.Vector3(0,0,0);				
			}
		}
	}
}
