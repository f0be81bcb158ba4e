/*
 * Fills the weapon scroll list from the member's weapons and opens the upgrade panel for the row
 * that was tapped. Each row's update button calls a method by name, "update" plus the row index,
 * and each of those methods passes its fixed index on to OpenUpdateWeaponPanel. When the upgrade
 * panel closes, UpdateCurWeapon refreshes only that one row.
 */
using UnityEngine;
using System.Collections;

public class WeaponController : MonoBehaviour
{
    public UIPanelManager layer1PanelManager;
    public UpdateWeaponController uwController;
    public UIScrollList scrolllist;
    private void update0()
    {
        OpenUpdateWeaponPanel(0);
    }
    private void update1()
    {
        OpenUpdateWeaponPanel(1);
    }
    private void update2()
    {
        OpenUpdateWeaponPanel(2);
    }
    private void update3()
    {
        OpenUpdateWeaponPanel(3);
    }
    private void OpenUpdateWeaponPanel(int curweapon)
    {
        // curWeapon has to be set before InitUpdateWeapon runs, because that method reads the
        // weapon through it.
        uwController.curWeapon = curweapon;
        layer1PanelManager.BringIn("UpdateWeaponPanel");
        uwController.InitUpdateWeapon();
    }
    IEnumerator Start()
    {
        // Yielding a value that is not a wait instruction delays InitAllWeapon by one frame, so it
        // runs after the other Start methods of the first frame.
        yield return false;
        InitAllWeapon();
    }
    public void InitAllWeapon()
    {
        if (GameInfo.memberInfo != null)
        {
            for (int i = 0; i < GameInfo.memberInfo.weapons.Count; i++)
            {
                Transform temp = scrolllist.GetItem(i).transform;
                WeaponDto weapontemp = GameInfo.memberInfo.weapons[i];
                if (weapontemp.level >= weapontemp.maxlevel)
                {
                    // Weapons already at their top level get no handler; their button is hidden by
                    // scaling it to zero.
                    temp.FindChild("unlock").FindChild("updateBtn").localScale = new Vector3(0, 0, 0);
                }
                else
                {
                    temp.FindChild("unlock").FindChild("updateBtn").GetComponent<UIButton>().scriptWithMethodToInvoke = this;
                    // The name built here has to match a method on this class, so only rows 0 to 3
                    // have handlers.
                    temp.FindChild("unlock").FindChild("updateBtn").GetComponent<UIButton>().methodToInvoke = "update" + i;
                }
                temp.FindChild("unlock").FindChild("level").GetComponent<SpriteText>().Text = weapontemp.level.ToString();
            }
        }
    }
    public void UpdateCurWeapon()
    {
        Transform temp = scrolllist.GetItem(uwController.curWeapon).transform;
        WeaponDto weapontemp = GameInfo.memberInfo.weapons[uwController.curWeapon];
        // Rows are refreshed only for level 1 or above. Unlike InitAllWeapon, this method does not
        // check memberInfo for null.
        if(weapontemp.level>0)
        {
            temp.FindChild("unlock").FindChild("level").GetComponent<SpriteText>().Text = weapontemp.level.ToString();
            if (weapontemp.level >= weapontemp.maxlevel)
            {
                temp.FindChild("unlock").FindChild("updateBtn").localScale = new Vector3(0, 0, 0);
            }
        }
    }
}
