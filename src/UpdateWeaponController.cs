/*
 * Shows the upgrade panel for the weapon chosen in WeaponController and buys one level at a time
 * with the member's gold. WeaponController sets curWeapon before calling InitUpdateWeapon, and
 * every index into a weapon's consume and price arrays is worked out from its current level. A
 * successful purchase refreshes the panel, shows a success banner for about two seconds, and
 * leaves the list row to be refreshed by QuitPanel.
 */
using UnityEngine;
using System.Collections;

public class UpdateWeaponController : MonoBehaviour
{
    public UIPanelManager layer1PanelManager;
    public UIPanelManager layer2PanelManager;
    public WeaponController weaponController;
    public SpriteText curMoney;
    public SpriteText needMenoy;
    public SpriteText curlevel;
    public SpriteText nextlevel;
    public SpriteText maxNum;
    public ImagerSelector infoSelector;
    public UIButton querenBtn;
    public UIButton back;
    public GameObject shengjichenggong;
    public GameObject bgCover;
    public int curWeapon;
    public void InitUpdateWeapon()
    {
        shengjichenggong.transform.localScale = new Vector3(0, 0, 0);
        bgCover.transform.localPosition = new Vector3(0, -100, 1);
        // The back button is redirected while this panel is open, and QuitPanel restores it.
        back.methodToInvoke = "BuyWeaponBack";
        if (GameInfo.memberInfo != null)
        {
            WeaponDto temp = GameInfo.memberInfo.weapons[curWeapon];
            curlevel.Text = temp.level.ToString();
            if (temp.level >= temp.maxlevel)
            {
                querenBtn.Hide(true);
                needMenoy.Hide(true);
                nextlevel.Hide(true);
                maxNum.Hide(true);
                // At the top level the value shown comes from consume[level - 1], because there is
                // no next entry to show.
                maxNum.Text = temp.consume[temp.level-1].ToString();
            }
            else
            {
                querenBtn.Hide(false);
                needMenoy.Hide(false);
                nextlevel.Hide(false);
                maxNum.Hide(false);
                maxNum.Text = temp.consume[temp.level].ToString();
                // price[level + 1] is the cost of reaching the next level; for level 2 the label
                // shows price[3].
                needMenoy.Text = temp.price[temp.level + 1].ToString();
                nextlevel.Text = (temp.level + 1).ToString();
            }
            infoSelector.ImagerSelect(curWeapon);
        }
    }
    private void UpdateWeaponLevel()
    {
        if (GameInfo.memberInfo != null)
        {
            WeaponDto temp = GameInfo.memberInfo.weapons[curWeapon];
            if (GameInfo.memberInfo.gold >= temp.price[temp.level + 1])
            {
                if (temp.level < temp.maxlevel)
                {
                    // After the increment, price[level] is the same entry that was checked above.
                    // For example, at level 2 with price[3] = 500 and 800 gold, the weapon goes to
                    // level 3 and 300 gold is left.
                    temp.level++;
                    GameInfo.memberInfo.gold -= temp.price[temp.level];
                    InitUpdateWeapon();
                    curMoney.Text = GameInfo.memberInfo.gold.ToString();
                    // Puts the cover in front, at z = -1.1, while the banner is shown;
                    // ITutorialSetting moves it back to z = 1.
                    bgCover.transform.localPosition = new Vector3(0, -100, -1.1f);
                    iTween.Stop(shengjichenggong);
                    iTween.ScaleTo(shengjichenggong, iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
                    StopCoroutine("ITutorialSetting");
                    StartCoroutine("ITutorialSetting");
                }
            }
            else
            {
                layer2PanelManager.BringIn("UnBuyPanel");
            }
        }
    }
    IEnumerator ITutorialSetting()
    {
        yield return new WaitForSeconds(2f);
        iTween.ScaleTo(shengjichenggong, new Vector3(0, 0, 0), 0.5f);
        yield return new WaitForSeconds(0.5f);
        bgCover.transform.localPosition = new Vector3(0, -100, 1);
    }
    /// <summary>
    /// Goes back to the weapon list, updates that list's row for the weapon and restores the back
    /// button's normal handler.
    /// </summary>
    private void QuitPanel()
    {
        layer1PanelManager.BringIn("WeaponPanel");
        weaponController.UpdateCurWeapon();
        back.methodToInvoke = "BringInHeaderPanel";
    }
}
