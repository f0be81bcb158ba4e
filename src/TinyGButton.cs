/*
 * Turns a textured scene object into a clickable button driven by a shared configuration table. At
 * Start it tags the object, records its scale and looks up its own name in
 * Main.main.tinyGUIStrings. The lookup gives a texture count, a message name, a target object name
 * and a resource prefix, and it then loads the normal, pressed and disabled textures. Outside code
 * calls DoMouseDown and DoMouseUp after setting MainGUI.hit. A release on the button advances to
 * the next texture set and sends the configured message to the target object.
 */
using UnityEngine;

/// <summary>
/// Tiny GB test.
/// 依据游戏主题，自动从名为gui的图片纹理文件夹中载入按钮所需的纹理资源
/// 名称中带有"_an"的按钮为鼠标按下时切换的按钮纹理
/// 数字编号从1开始，点击时自动按1,2,3循环切换纹理
/// 名称中带有"_hui"的按钮为按钮不可点击时的纹理
///按钮不需要单独编写代码，只需要给按钮添加该脚本组件，它能够自动响应点击事件，
/// 使用时设置如下参数：   
/// texGroup:这个按钮有多少张纹理
/// fuction：点击按钮响应的函数
/// fuctionTarget：该函数所属对象
/// nameHead：该按钮纹理资源名称的头部，系统通过这个+"按钮名称"+编号确定目标纹理(编号第一帧为空，其他{1,2,3,***....}
/// 只要按钮名称符合规范，则编写代码时只需编写Tiny_CloseDialog()函数就可以了（不需要再写做按钮响应的编码）
/// </summary>
public class TinyGButton : MonoBehaviour
{
    private bool bActive;   
    private int texGroup;
    /// <summary>
    /// Index into up and down; it starts at 0 and SwitchTexGroup advances it.
    /// </summary>
    private int curGroup;
    private string fuction;
    private string fuctionTarget;
    public Vector3 defaultScale;

    private Texture2D[] up;
    private Texture2D[] down;
    private Texture2D invalidTex;

    void Start()
    {
        bActive=true;
        gameObject.tag = "TinyGButton";
        defaultScale = transform.localScale;
        DoInitResources();
    }

    void DoInitResources()
    {
        string[] names = Main.main.tinyGUIStrings.tinyStrings;

        int index = 0;
        for ( ; index < names.Length; index++)
        {
            if (gameObject.name == names[index])
            {
                break;
            }
        }

        // Each record is name, count, message, target and prefix. If the name is absent, index
        // reaches the end of the table and this read throws.
        texGroup = int.Parse(names[++index]);
        fuction = names[++index];
        fuctionTarget = names[++index];

        up = new Texture2D[texGroup];
        down = new Texture2D[texGroup];

        // With prefix "Pause/" and name "music", set 1 loads Pause/music and Pause/music_an, and
        // set 2 loads Pause/music2 and Pause/music2_an.
        string pre = names[++index]+gameObject.name;
        for (int i = 1; i <= texGroup; i++)
        {
            string path = pre;
            if (i > 1)
                path += i;

            up[i - 1] = (Texture2D)Resources.Load(path);
            down[i - 1] = (Texture2D)Resources.Load(path + "_an");
        }
        
        invalidTex = (Texture2D)Resources.Load(pre + "_hui");
        renderer.material.mainTexture = up[curGroup];
    }

    /// <summary>
    /// Returns 0 when the hit is elsewhere, 2 when the button is hit while inactive, and 1 when it
    /// is pressed.
    /// </summary>
    public int DoMouseDown()
    {
        if (MainGUI.hit.transform == transform)
        {
            if(!bActive)
                return 2;	
            if (down[curGroup] != null)
                renderer.material.mainTexture = down[curGroup];
            transform.localScale *= 0.95f;
			return 1;
        }
		return 0;
    }

    public int DoMouseUp()
    {
        // The scale is restored before the hit test, so a press released off the button does not
        // leave it shrunk.
        transform.localScale = defaultScale;
        
        if (MainGUI.hit.transform == transform)
        {
            if(!bActive)
                return 2;	
            SwitchTexGroup();
            GameObject.Find(fuctionTarget).SendMessage(fuction);
			return 1;
        }
        else
        {
            if(bActive)
                renderer.material.mainTexture = up[curGroup];
			return 0;
        }
    }

    void SetActive(bool active)
    {
        bActive=active;
        if(bActive)
            renderer.material.mainTexture = up[curGroup];
        else
        {
            if(invalidTex!=null)
                renderer.material.mainTexture = invalidTex;
        }
    }

    void SwitchTexGroup()
    {
        // With texGroup 2 the index goes 0, 1, 0; with texGroup 1 it stays 0.
        curGroup = (++curGroup) % texGroup;
        renderer.material.mainTexture = up[curGroup];
    }

    void OnDestroy()
    {
        CancelInvoke("ShowRegularUmobAds");
    }
}
