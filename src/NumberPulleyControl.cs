/*
 * Shows an integer on a row of digit wheels, with numbers[0] as the ones place, by sending each
 * wheel messages such as InitNumber, ChangeNumber and Hide. GetNumbers reads the value back from
 * each wheel's texture offset, and the Change methods add a delta to that reading. When ifmove is
 * set, Update lets the player drag a wheel vertically and snaps it to a whole digit on release.
 */
using UnityEngine;

public class NumberPulleyControl : MonoBehaviour {
	public GameObject[] numbers;
	public bool ifmove = false;
	Vector3 currentPosition;
	bool ifMouse = false;
	float move = 0;
	RaycastHit hit = new RaycastHit();
	// Use this for initialization
	void Start () {
	}

	public void Hide(bool iftrue){
		transform.gameObject.SetActiveRecursively(iftrue);
	}

	public void InitNumbers(int num){
		string digits = num.ToString();
		for(int i=0;i<numbers.Length;i++){	//总位数
			// Digits are taken from the right: 305 on four wheels gives wheel 0 the 5, wheel 1 the
			// 0 and wheel 2 the 3, and wheel 3 is hidden. Inactive wheels get no messages.
			if(digits.Length > i){	//分项目位数
				if(numbers[i].active == true){
					numbers[i].SendMessage("Hide",true);	//分类项行数显示
					int digit = int.Parse(digits[digits.Length-1-i].ToString());	//i倒数第几位，digits.Length-1-i字符串数组倒数第几位
					numbers[i].SendMessage("InitNumber",digit);
				}
			}else{
				if(numbers[i].active == true){
					numbers[i].SendMessage("Hide",false);
				}
			}
		}
	}
	
	/// <summary>
	/// Unlike InitNumbers, this never hides a wheel and fills unused places with 0, so 7 on three
	/// wheels shows 007.
	/// </summary>
	public void InitNumbersTwo(int num){
		string digits = num.ToString();
		for(int i=0;i<numbers.Length;i++){	//总位数
			if(digits.Length > i){	//分项目位数
				int digit = int.Parse(digits[digits.Length-1-i].ToString());	//i倒数第几位，digits.Length-1-i字符串数组倒数第几位
				numbers[i].SendMessage("InitNumber",digit);
			}else{
				numbers[i].SendMessage("InitNumber",0);
			}
		}
	}
	public int GetNumbers(){
		int result = 0;
		for(int i=0;i<numbers.Length;i++){	//总位数
			// The digit comes from offset.y times 10, and a negative digit is raised by 10; place
			// i is weighted by 10 to the power i.
			float scaledOffset = numbers[i].renderer.material.mainTextureOffset.y * 10;
			int wrapDigits = (int)numbers[i].renderer.material.mainTextureOffset.y * 10;
			int digit = (int)scaledOffset-wrapDigits;
			if(digit<0){
				digit = digit + 10;
			}
			result = result+ (int)(digit * Mathf.Pow(10,i));
		}
		return Mathf.Abs(result);
	}
	
	public void ChangeNumbersTwo(int num){
		int curNum = GetNumbers()+num;
		if(curNum <0){
			curNum = 0;
		}
		string digits = curNum.ToString();
		for(int i=0;i<numbers.Length;i++){	//总位数
			if(digits.Length > i){	//分项目位数
				int digit = int.Parse(digits[digits.Length-1-i].ToString());	//i倒数第几位，digits.Length-1-i字符串数组倒数第几位
				numbers[i].SendMessage("Hide",true);
				numbers[i].SendMessage("ChangeNumberTwo",digit);
			}else{
				numbers[i].SendMessage("ChangeNumberTwo",0);
				numbers[i].SendMessage("Hide",false);
			}
		}
	}
	
	public void ChangeNumbers(int num){
		// A total below zero clamps to 0. The per-wheel loop only shows or hides wheels, and the
		// delta itself goes to numbers[0] alone.
		int curNum = GetNumbers()+num;
		if(curNum <0){
			curNum = 0;
		}
		string digits = curNum.ToString();
		for(int i=0;i<numbers.Length;i++){	//总位数
			if(digits.Length > i){
				numbers[i].SendMessage("Hide",true);
			}else{
				numbers[i].SendMessage("Hide",false);
			}
		}
		
		numbers[0].SendMessage("ChangeNumber",num);
	}
	// Update is called once per frame
	void Update () {
		if(ifmove){
			if(Input.GetMouseButton(0)){
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);	//相机射出一条射线
				if(ifMouse){	//已经点击过
					// Dragging 100 pixels shifts the texture by 1.0, which is ten digits. The
					// offset is replaced, not accumulated, measured from where the press began.
					move = (Input.mousePosition.y-currentPosition.y)/100;	//滑动幅度
					hit.transform.renderer.material.mainTextureOffset = new Vector2(0,-move);
				}else{
					if (Physics.Raycast(ray,out hit, 100)){
						if(hit.transform.tag == "Numbers"){	//鼠标点击时落点
							currentPosition = Input.mousePosition;	//当前位置
							ifMouse = true;	//已经点击过
						}
					}
				}
			}
			
			if(Input.GetMouseButtonUp(0) && hit.transform != null && hit.transform.tag == "Numbers"){
				float su = move * 10;
				if(su % 1 != 0){
					// Rounds to the nearest tenth: move 0.237 gives su 2.37, which rounds to 2, so
					// the offset becomes -0.2.
					su = Mathf.Abs(su - (int)su) <= 0.5?(int)su:(int)su+(su<0?-1:1);	//四舍五入
					hit.transform.renderer.material.mainTextureOffset = new Vector2(0,-su/10);
				}
				ifMouse = false;
			}
		}
	}
}
