/*
 * Spins a ring of five buttons around its own forward axis, and lets a mouse drag on the
 * background turn it by hand instead. Update casts a ray on each left press: hitting bg enters
 * drag mode, hitting a button leaves it, and drag mode lasts until the button is released, after
 * which the slow automatic spin resumes. Start briefly shakes and shows any button label that is
 * already active, then hides it five seconds later by calling the matching toFalse method through
 * Invoke. Every frame the children are set back to identity rotation so they stay upright while
 * the ring turns.
 */
using System.Collections.Generic;

public class IntroductionCircle : UnityEngine.MonoBehaviour {
	
	//射线
	private UnityEngine.Ray ray;//射线对象
	//射线射到目标信息存储
	private UnityEngine.RaycastHit hit;
	//射线射到的物体
	private UnityEngine.GameObject obj;
	//定义物体的布尔状态(选择时状态变化)
	private bool touchStatus;
	//两点间插值距离
	private float eng;
	//计算两点间滑动距离
	private UnityEngine.Vector3 pos1;
	private UnityEngine.Vector3 pos2;
	private UnityEngine.Quaternion qua;
	/// <summary>
	/// Starting rotation, restored once the ring's truncated z component reaches -0.98.
	/// </summary>
	private UnityEngine.Quaternion sQua;
	//五个按钮
	public UnityEngine.GameObject cBtn1;
	public UnityEngine.GameObject cBtn2;
	public UnityEngine.GameObject cBtn3;
	public UnityEngine.GameObject cBtn4;
	public UnityEngine.GameObject cBtn5;
	
	/// <summary>
	/// Label objects are taken as child index 1 of each button; child 0 is the part that shakes.
	/// </summary>
	private UnityEngine.GameObject text1;
	private UnityEngine.GameObject text2;
	private UnityEngine.GameObject text3;
	private UnityEngine.GameObject text4;
	private UnityEngine.GameObject text5;
	
	private static Dictionary<string, int> bz;
	//--------------------begin增益区-----------------
	int gainValue;
	float rotationZ;
	//----------------------end-----------------------

	void Start () {
		touchStatus=false;
		sQua = this.transform.rotation;
		//--------------
		text1 = cBtn1.transform.GetChild(1).gameObject;
		text2 = cBtn2.transform.GetChild(1).gameObject;
		text3 = cBtn3.transform.GetChild(1).gameObject;
		text4 = cBtn4.transform.GetChild(1).gameObject;
		text5 = cBtn5.transform.GetChild(1).gameObject;
		// Only labels already active in the scene at start get the shake and the five-second
		// display.
		if(text1.active){
			this.toInvoke1();	
		}
		if(text2.active){
			this.toInvoke2();	
		}
		if(text3.active){
			this.toInvoke3();	
		}
		if(text4.active){
			this.toInvoke4();	
		}
		if(text5.active){
			this.toInvoke5();	
		}
	}
	
	// Update is called once per frame
	void Update () {
		//当屏幕上的鼠标点击时候这条射线射到这里
		ray = UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
		//当鼠标左键按下
		if(UnityEngine.Input.GetMouseButtonDown(0)&& UnityEngine.Physics.Raycast(ray ,out hit,50)){
			//射线碰到的物体即主菜单按钮
			obj = hit.transform.gameObject;
			//判断引起菜单事件
			switch(obj.name){
			// A press on any button ends dragging, so the ring goes back to auto-rotating; a hit
			// on an object with any other name leaves touchStatus unchanged.
			case "cBtn1":
				touchStatus=false;
				break;
			case "cBtn2":
				touchStatus=false;
				break;
			case "cBtn3":
				touchStatus=false;
				break;
			case "cBtn4":
				touchStatus=false;
				break;
			case "cBtn5":
				touchStatus=false;
				break;
			// Only a press on the background starts a drag.
			case "bg":
				touchStatus=true;
				break;
			}
			//得到拖动开始时的屏幕坐标
			pos1 = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x,UnityEngine.Input.mousePosition.y,5));
		}
		//--------------begin拖动动作判断-------------------
		if(touchStatus){
			//拖动时坐标有变化
			if(UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x,UnityEngine.Input.mousePosition.y,5))!=pos1){
				//得到拖动时的屏幕坐标
				pos2 = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x,UnityEngine.Input.mousePosition.y,5));
				//两坐标值相减，得到x,y的值
				pos2 = pos1-pos2;
				//按y值旋转
				this.transform.Rotate((UnityEngine.Vector3.forward)*pos2.y*0.5f);
				//进行中间坐标替换
				pos1 = UnityEngine.Camera.main.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x,UnityEngine.Input.mousePosition.y,5));
			}
			// Above, the drag turns the ring by half the world-space y movement at depth 5, read
			// as degrees: dragging the pointer 2 units down gives pos1-pos2 with y = 2 and a
			// 1-degree turn. pos1 then moves to the current point, so each frame adds only the new
			// movement. qua keeps the rotation reached in the latest dragging frame.
			qua = this.transform.rotation;
		}
		//鼠标抬起
		if(UnityEngine.Input.GetMouseButtonUp(0)){
			// Reapplies the last drag rotation before leaving drag mode; a release always ends
			// dragging, whatever was hit.
			if(touchStatus){
				this.transform.rotation = qua;
			}
			touchStatus=false;
		}
		//移动以外物体旋转
		if(!touchStatus){
			// Outside a drag the ring turns 5 degrees per second about the forward axis through
			// its own position.
			this.transform.RotateAround(this.transform.position,UnityEngine.Vector3.forward,5*UnityEngine.Time.deltaTime);
		}
		//---------------end拖动动作判断-------------------------
		
		for (int i=0; i<transform.GetChildCount(); i++) {
			// Cancels the parent's spin so every child keeps a fixed world orientation.
			this.transform.GetChild(i).rotation = UnityEngine.Quaternion.identity;
		}
		// Truncates the quaternion's z to two decimals: z = -0.9876 gives (int)-98.76 = -98, then
		// -0.98, which triggers the reset to sQua below.
		rotationZ=(int)(this.transform.rotation.z*100)/100f;
		if(rotationZ==-0.98f){
			this.transform.rotation=sQua;
			rotationZ=0;
		}
	}
	
	/// <summary>
	/// Shakes the button's child 0 by 0.1 on each axis for two seconds, shows its label and
	/// schedules the matching toFalse five seconds later; toInvoke2 to toInvoke5 do the same for
	/// the other buttons.
	/// </summary>
	private void toInvoke1(){
		iTween.ShakeScale(cBtn1.transform.GetChild(0).gameObject,iTween.Hash("amount",new UnityEngine.Vector3(0.1f,0.1f,0.1f),"time",2.0f));
		text1.active=true;
		Invoke("toFalse1",5);
	}
	private void toInvoke2(){
		iTween.ShakeScale(cBtn2.transform.GetChild(0).gameObject,iTween.Hash("amount",new UnityEngine.Vector3(0.1f,0.1f,0.1f),"time",2.0f));
		text2.active=true;
		Invoke("toFalse2",5);
	}
	private void toInvoke3(){
		iTween.ShakeScale(cBtn3.transform.GetChild(0).gameObject,iTween.Hash("amount",new UnityEngine.Vector3(0.1f,0.1f,0.1f),"time",2.0f));
		text3.active=true;
		Invoke("toFalse3",5);
	}
	private void toInvoke4(){
		iTween.ShakeScale(cBtn4.transform.GetChild(0).gameObject,iTween.Hash("amount",new UnityEngine.Vector3(0.1f,0.1f,0.1f),"time",2.0f));
		text4.active=true;
		Invoke("toFalse4",5);
	}
	private void toInvoke5(){
		iTween.ShakeScale(cBtn5.transform.GetChild(0).gameObject,iTween.Hash("amount",new UnityEngine.Vector3(0.1f,0.1f,0.1f),"time",2.0f));
		text5.active=true;
		Invoke("toFalse5",5);
	}
	
	/// <summary>
	/// Each toFalse hides its label when its five-second Invoke fires.
	/// </summary>
	private void toFalse1(){
		text1.active=false;
	}
	private void toFalse2(){
		text2.active=false;
	}
	private void toFalse3(){
		text3.active=false;
	}
	private void toFalse4(){
		text4.active=false;
	}
	private void toFalse5(){
		text5.active=false;
	}
}
