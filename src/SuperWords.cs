/*
 * Runs the super-weapon banner. On Start it sets Main's bSuperWeapon flag, which makes
 * Spider.DoClick ignore ordinary shots, then flashes the energy bar and scales the banner from 2x
 * to 1x while it fades in. Half a second after that, a mouse release clears the power, sends
 * LauchSuperWeapon with the mouse's world point to seat 0's spider, and shrinks and fades the
 * banner before destroying it.
 */
using UnityEngine;

public class SuperWords : MonoBehaviour {
    bool bCanClick = false;
    bool bDisappear = false;
    bool bTwinkleStatus = false;
    Material superWeaponM;
	void Start ()
    {
        Main.main.bSuperWeapon = true;
        superWeaponM = GameObject.Find("energyBar").renderer.material;
        InvokeRepeating("Twinkle", 0f, 0.2f);
        iTween.ValueTo(gameObject, iTween.Hash("from", 2.0f, "to", 1.0f, "time", 1, "onupdate", "Change", "oncomplete", "InvokeCanClick"));
	}
    void Twinkle()
    {
        bTwinkleStatus = !bTwinkleStatus;
        // Alternates the bar between two texture entries every 0.2 s.
        superWeaponM.mainTexture = Main.main.texturesManager.multiTexs[6][bTwinkleStatus ? (4*3) : 0];
    }
    void Change(float scale)
    {
        transform.localScale = scale * new Vector3(9.1875f * 16, 1.0f, 3.3125f * 16);
        // Alpha follows the scale: while appearing, scale 2 to 1 gives alpha 0 to 1; while
        // disappearing, scale 1 to 0 gives alpha 1 to 0.
        renderer.material.color = new Color(1f, 1f, 1f, bDisappear ? scale : (2f - scale));
    }
    void InvokeCanClick()
    {
        Invoke("CanClick", 0.5f);
    }
    void CanClick()
    {
        bCanClick = true;
    }
    void Update()
    {
        if (bCanClick && Input.GetMouseButtonUp(0))
        {
            bCanClick = false;
            bDisappear = true;
            CancelInvoke("Twinkle");
            Main.main.goldManager.superWeaponPower = 0;
            superWeaponM.mainTexture = Main.main.texturesManager.multiTexs[6][0];
            Vector3 mouse2WorldPos = MainGUI.battleCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, MainGUI.battleCamera.transform.position.y + 4f));
            Main.main.spiders[0].SendMessage("LauchSuperWeapon", mouse2WorldPos);
            iTween.ValueTo(gameObject, iTween.Hash("from", 1.0f, "to", 0.0f, "time", 1, "onupdate", "Change", "oncomplete", "Die"));
        }
    }
    void Die()
    {
        Destroy(gameObject);
    }
}
