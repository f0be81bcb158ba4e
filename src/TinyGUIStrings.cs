/*
 * Builds the flat string table that TinyGButton searches by game object name. Each AddAButton call
 * appends five consecutive entries: name, texture count, message name, target object name and
 * resource prefix. The 64-slot array holds at most twelve such records; the eleven added here fill
 * slots 0 to 54.
 */
using UnityEngine;

/// <summary>
/// tiny GUI strings.按钮所需的配置字符串
/// </summary>
public class TinyGUIStrings {
    /// <summary>
    /// Next free slot; it advances by five for each button.
    /// </summary>
    private int offset;
    public string[] tinyStrings=new string[64];

    public TinyGUIStrings()
    {
        //依次传入游戏对象名，纹理数目，点击时的响应函数，目标函数所属对象名，纹理资源路径
        AddAButton("music", "2", "SwitchMusic", "pauseDialog(Clone)", "Pause/");
        AddAButton("sound", "2", "SwitchSound", "pauseDialog(Clone)", "Pause/");
        AddAButton("resume", "1", "Resume", "pauseDialog(Clone)", "Pause/");
        AddAButton("menu", "1", "GoMenu", "main", "Pause/");
        AddAButton("pause", "1", "PausePlane", "guiFunctions", "Pause/");
        AddAButton("iap", "1", "GoIAP", "smallGamesManager", "GUI/");
        AddAButton("iap2", "1", "GoIAP", "smallGamesManager", "GUI/");
        AddAButton("weaponMinus", "1", "WeaponCostDown", "guiFunctions", "GUI/");
        AddAButton("weaponPlus", "1", "WeaponCostUp", "guiFunctions", "GUI/");
        AddAButton("helpNext", "1", "NextStep", "help(Clone)", "Help/");
        AddAButton("taskReward", "1", "startTask", "taskReward", "GUI/");
    }

    void AddAButton(string name, string group, string fuction, string fuctionTarget, string nameHead)
    {
        tinyStrings[offset++] = name;
        tinyStrings[offset++] = group;
        tinyStrings[offset++] = fuction;
        tinyStrings[offset++] = fuctionTarget;
        tinyStrings[offset++] = nameHead;
    }
}
