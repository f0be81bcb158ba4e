/// <summary>
/// Drives one digit of a rolling counter by tweening the material's vertical texture offset to the
/// value divided by ten, so a value of 7 rests at 0.7. ChangeNumber adds a delta to beforeNumber
/// and tweens from the current offset, after stopping any running value tween; deltas beyond ±500
/// stretch time to |num/200| seconds. OnNumberUpdate carries into nextNumber: going from 9 by +3
/// moves the offset from 0.9 to 1.2, and crossing 1.0 above nextnum 0 sends ChangeNumber(1) to the
/// next digit. ChangeNumberTwo sets a value with no carry, and Hide toggles the renderer.
/// </summary>
public class NumberPulley : UnityEngine.MonoBehaviour {
	
	public int SurplusNum;
	public int beforeNumber;
	public UnityEngine.GameObject nextNumber;
	public int nextnum;
	//十位进动的time
	public float time;
	
	public void Hide(bool iftrue){
		this.renderer.enabled = iftrue;
	}
	/// <summary>
	/// 初始化
	/// </summary>
	void InitNumber(int num){
		this.renderer.material.mainTextureOffset = new UnityEngine.Vector2(0,num/10f);
		this.SurplusNum = num;
		this.beforeNumber = num;
		
		nextnum=num/10;
	}
	
	/// <summary>
	/// 增加减少防恶意介面
	/// </summary>
	void ChangeNumber(int num){
		//变化量大时延长进动时间
		if(num >500 || num <-500 ){
			this.time =UnityEngine.Mathf.Abs( num/200);
		}
		this.SurplusNum = this.beforeNumber + num;
		//停止动画,防止连续点击调用增加减少
		iTween.Stop(this.gameObject,"value");
        this.beforeNumber = this.SurplusNum;
        iTween.ValueTo(this.gameObject,iTween.Hash("from",this.renderer.material.mainTextureOffset.y,"to",this.SurplusNum/10f,"time",this.time,"onupdate","OnNumberUpdate"));
	}
	
	void OnNumberUpdate(float newValue){

		if((newValue-this.nextnum)>=1.0f){
			if(this.nextNumber != null){
				nextnum ++;
				//十位进1
				nextNumber.SendMessage("ChangeNumber",1);
			}
		}else if((newValue-this.nextnum)<0){
			if(this.nextNumber != null){
				nextnum --;
				//十位退1
				nextNumber.SendMessage("ChangeNumber",-1);
			}
		}
	    this.renderer.material.mainTextureOffset = new UnityEngine.Vector2(0,newValue);
	}
	/// <summary>
	/// Sets an absolute value with no carry, because its update callback never signals nextNumber;
	/// nextnum follows it, as in InitNumber.
	/// </summary>
	void ChangeNumberTwo(int num){
		this.SurplusNum = num;
		//停止动画,防止连续点击调用增加减少
		iTween.Stop(this.gameObject,"value");
        this.beforeNumber = num;
        nextnum=num/10;
        iTween.ValueTo(this.gameObject,iTween.Hash("from",this.renderer.material.mainTextureOffset.y,"to",this.SurplusNum/10f,"time",this.time,"onupdate","OnOneNumberUpdate"));
		
	}
	
	void OnOneNumberUpdate(float newValue){
	    this.renderer.material.mainTextureOffset = new UnityEngine.Vector2(0,newValue);
	}
	
	
}
