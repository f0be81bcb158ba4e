/*
 * Runs one player's cannon seat: each frame it advances a cooldown and, while the left button is
 * held, repeats shots through the same gate a single click uses. A shot must pass the fight-state,
 * UI-click and cooldown checks in CheckCanClick. DoClick then turns the seat towards the mouse's
 * world point, clamps the turn to the seat's arc and charges gold through CheckCanLauch before
 * Lauch pops projectiles from Main's object stacks, once or twice. SwitchWeapon cycles four weapon
 * indices, and SwitchWeaponCost steps the per-shot cost up to the level's consume limit; both
 * refresh a two-digit cost display. Gold and weapon levels are shared through GameInfo.memberInfo,
 * and Main's help state can block launching, switching and cost changes.
 */
using UnityEngine;

public class Spider : MonoBehaviour
{
    /// <summary>
    /// Frame counter for the firing animation; only its parity is used, picking one of two textures
    /// for the current weapon.
    /// </summary>
    public int curTex;
    public int curWeapon;
    public int curWeaponCost;
    public int seatNO;
    /// <summary>
    /// Remembered cost per weapon index 0 to 3, so switching back to a weapon restores the bet last
    /// chosen for it.
    /// </summary>
    public int[] eachWeaponCosts;
    /// <summary>
    /// Seconds since the last accepted shot; CheckCanClick compares it with curInterval and zeroes
    /// it when a shot goes through.
    /// </summary>
    public float coldTime;
    public float curInterval;
    /// <summary>
    /// Time the left button has been held for auto-fire; it is zeroed after each automatic shot and
    /// on button release.
    /// </summary>
    public float timeRunningFire;
    public bool bDoubleLauch; 
    public bool bResting;
    /// <summary>
    /// Exists only while weapon 3 is selected; it is created and destroyed in SwitchWeaponInit and
    /// CloneSpider.
    /// </summary>
    public Transform aimer;
    public Transform weaponsTmpParent;
    public Material weaponCostShow0;
    public Material weaponCostShow1;
    void Start()
    {
        ResetTex();
        curInterval = 0.4f;
        curWeaponCost = 1;
        // Weapon 1 starts at 5 per shot and the others at 1, the same values SwitchWeapon restores
        // when it is called with 100 or more.
        eachWeaponCosts = new int[] { 1, 5, 1, 1 };
        weaponsTmpParent = GameObject.Find("weaponsTmpParent").transform;
        weaponCostShow0 = GameObject.Find("weaponCostShow0").renderer.material;
        weaponCostShow1 = GameObject.Find("weaponCostShow1").renderer.material;
        // Must come after both materials are found, since ShowWeaponCost writes digit textures
        // into them.
        ShowWeaponCost();
    }

    void Update()
    {
        if (Main.main == null)
            return;
        UpdateColdTime();
        DoRunningFire();
    }
    void UpdateColdTime()
    {
        coldTime += Time.deltaTime;
    }
    void DoRunningFire()
    {
        timeRunningFire += Time.deltaTime;
        // Auto-fire only while the hold timer is under 1 s. If the player waits over a second
        // without pressing, the timer has grown past 1, so holding does not repeat until the next
        // button release zeroes it. With curInterval 0.4, a held button tries a shot each time 0.4
        // s have passed.
        if (timeRunningFire < 1 && Input.GetMouseButton(0) )
        {
            if (timeRunningFire > curInterval)
            {
                timeRunningFire = 0;
                CheckCanClick();
            }
        }
        if (Input.GetMouseButtonUp(0))
            timeRunningFire = 0;
    }
    void DoMouseDown()
    {
        // SwitchWeapon reads MainGUI.hit itself and decides whether this press toggles resting,
        // changes weapon, or does nothing.
        SwitchWeapon(1);
    }
    void DoMouseUp()
    {        
        CheckCanClick();
    }

    void CheckCanClick()
    {
        if (Main.main == null)
            return;

        if (MainGUI.bUIClicked)
        {
            return;
        }
        if (Main.main.gameState != Main.STATE.Fight)
        {
            return;
        }      
        // The cooldown is used up before DoClick runs, so a click that DoClick later rejects, for
        // lack of gold for example, still restarts the wait.
        if (coldTime > curInterval)
        {
            coldTime = 0;
            DoClick();
        }
    }
    /// <summary>
    /// Each call restarts the 30 s, so an earlier call's cancel cannot end a later call's double
    /// shot early.
    /// </summary>
    public void SetDoubleLauch()
    {
        bDoubleLauch = true;
        CancelInvoke("CancelDoubleLauch");
        Invoke("CancelDoubleLauch", 30.0f);
    }
    void CancelDoubleLauch()
    {
        bDoubleLauch = false;
    }
    void DoClick()
    {
        if (Main.main.bSuperWeapon )    // 超级武器发射视为帮助完毕
        {
            return;
        }
        if (Main.main.gameState != Main.STATE.Fight)
            return;
        // DoHelpLauch returns true when the tutorial forbids a shot, so ordinary firing stops
        // here.
        if (DoHelpLauch())
            return;
        RaycastHit hit = new RaycastHit();
        Ray ray = MainGUI.battleCamera.ScreenPointToRay(Input.mousePosition);
        // Projects the mouse onto a plane at a depth of the camera's height plus 4, which gives
        // the world point used for aiming.
        Vector3 mouse2WorldPos = MainGUI.battleCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, MainGUI.battleCamera.transform.position.y+4f));
        if (mouse2WorldPos.z < -75)// 点击水槽
        {
            return;
        }
        // Runs after the z check because CheckCanLauch deducts gold, so a click on that region
        // costs nothing.
        if (!CheckCanLauch())
            return;
        // Uses the spider's own height as the target's y, so only its yaw changes.
        transform.LookAt(new Vector3(mouse2WorldPos.x, transform.position.y, mouse2WorldPos.z));
        CheckRotation();
        // A double launch fires two shots shifted 2.5 units to each side; CheckCanLauch has
        // already charged twice the cost.
        if (bDoubleLauch)
        {
            Lauch(mouse2WorldPos, ray, hit, 2.5f);
            Lauch(mouse2WorldPos, ray, hit, -2.5f);
        }
        else
        {
            Lauch(mouse2WorldPos, ray, hit, 0);
        }
    }
    void CheckRotation()
    {
        int eulerY = (int)transform.rotation.eulerAngles.y;
        // Adding 36000 before the modulo keeps the result in 0 to 359 even for a negative angle,
        // so -30 becomes 330.
        eulerY = (eulerY + 36000) % 360;
        if( seatNO == 3 )
        {
            eulerY = Mathf.Clamp(eulerY, 210, 330);
        }
        else if( seatNO == 2 )
        {
            eulerY = Mathf.Clamp(eulerY, 120, 240);
        }
        else if( seatNO == 1 )
        {
            eulerY = Mathf.Clamp(eulerY, 30, 150);
        }
        else if (eulerY > 60 && eulerY < 270)
        {
            eulerY = 60;
        }
        else if (eulerY > 270 && eulerY < 300)
        {
            eulerY = 300;
        }
        transform.rotation = Quaternion.Euler(0, eulerY, 0);
    }

    bool CheckCanLauch()
    {
        if (bResting)
            return false;
        if (GameInfo.memberInfo.weapons[curWeapon].level == 0)
            return false;
        // Scheduled on every attempt that gets this far, whether or not the gold is enough.
        Invoke("CheckCurrentGold", 0.5f );
        int nCost = curWeaponCost * (bDoubleLauch ? 2 : 1);
        // With gold short but above zero, this seat and seats 1 and 3 drop back to weapon 0 at
        // cost 1, since 100 % 100 is 0; at zero gold the shot is only refused.
        if (GameInfo.memberInfo.gold < nCost)
        {
            if (GameInfo.memberInfo.gold > 0)
            {
                SwitchWeapon(100);  // 全部重置为1级武器
                if (Main.main.spiders[1] != null)
                {
                    Main.main.spiders[1].GetComponent<Spider>().SwitchWeapon(100);
                }
                if (Main.main.spiders[3] != null)
                {
                    Main.main.spiders[3].GetComponent<Spider>().SwitchWeapon(100);
                }
            }
            return false;
        }
        // Gold is taken before any projectile spawns; Lauch never refunds it.
        GameInfo.memberInfo.gold -= nCost;
        return true;
    }
    void CheckCurrentGold()
    {
        Main.main.goldManager.CheckCurrentGold();
    }
    void Lauch(Vector3 mouse2WorldPos, Ray ray, RaycastHit hit, float offset)
    {
        // Flips the firing frame every 0.05 s. The ResetTex call at 0.23 s cancels every pending
        // Anim by name, including the second one a double launch starts.
        InvokeRepeating("Anim", 0f, 0.05f);
        Invoke("ResetTex", 0.23f);
        if (Main.main.soundManager != null)
        {
            Main.main.soundManager.PlayBulletSounds(curWeapon);
        }
        GameObject weaponBaseClone = null;
        WeaponDto weaponDto = GameInfo.memberInfo.weapons[curWeapon];
        // Index level-1 assumes level 1 or more, which CheckCanLauch ensures. A speed entry of 1
        // gives a factor of 0.8 + 0.2 = 1.0.
        float fSpeed = 0.8f + weaponDto.speed[weaponDto.level-1]/5.0f;        
        switch (curWeapon)
        {
            case 0: // 网
                weaponBaseClone = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.weaponBase);
                weaponBaseClone.transform.localScale = new Vector3(0.0528f*160f, 1, 0.089025f*160f);
                weaponBaseClone.GetComponent<Weapon>().Init( curWeapon, 150f *fSpeed, 1, seatNO);
                break;
            case 1: // 散弹
                // A double launch fires all 10 pellets from the +2.5 call and none from the -2.5
                // call, so the spread doubles from 5 pellets to 10 rather than firing two spreads.
                int maxLoop = offset > 0 ? 10 : (offset < 0 ? 0 : 5);
                for (int i = 0; i < maxLoop; i++)
                {
                    GameObject bulletClone = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.weaponBase);
                    bulletClone.transform.localScale = new Vector3(0.125f*160f, 1, 0.125f*160f);
                    bulletClone.transform.parent = weaponsTmpParent;
                    bulletClone.transform.localPosition = Vector3.zero;
                    // Fans the pellets 10 degrees apart around the aim line: 5 pellets get 340 to
                    // 380 (-20 to +20), and 10 pellets get 315 to 405 (-45 to +45).
                    bulletClone.transform.localRotation = Quaternion.Euler(0, 360-(maxLoop-1)*5+i*10, 0);
                    bulletClone.GetComponent<Weapon>().Init(curWeapon, 200f * fSpeed, 1, seatNO);
                }
                break;
            case 2: // 冲击波
                weaponBaseClone = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.weaponBase); 
                weaponBaseClone.transform.localScale = new Vector3(0.100f * 160, 1, 0.2375f * 160);
                weaponBaseClone.GetComponent<Weapon>().Init(curWeapon, 150f * fSpeed, 1, seatNO);
                break;
            case 3: // 激光
                weaponBaseClone = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.weaponBase);
                weaponBaseClone.transform.localScale = new Vector3(0.151875f*160.0f, 1, 0.38475f*160.0f);
                Weapon w = weaponBaseClone.GetComponent<Weapon>();
                w.Init(curWeapon, 500f * fSpeed, 1, seatNO);
                // The laser locks onto an object tagged Insect that the mouse ray hits within 100
                // units; otherwise the aimer marks the empty point and the laser has no target.
                if(Physics.Raycast(ray, out hit, 100) && hit.transform.tag == "Insect")// 如果可以锁定目标
                {                    
                    aimer.SendMessage("LockTarget", hit.transform );
                    w.target = hit.transform;
                }
                else
                {
                    aimer.SendMessage("DoEmptyClick", mouse2WorldPos );
                    w.target = null;
                }
                break;
        }
        Vector3 weaponPos = transform.position;
        // The spread case leaves weaponBaseClone null, so its pellets take the else branch and are
        // aimed as a group.
        if (weaponBaseClone)
        {
            weaponBaseClone.transform.position = new Vector3(weaponPos.x, -4, weaponPos.z);// 发射
            weaponBaseClone.transform.LookAt(mouse2WorldPos);
            // Runs after LookAt, so the offset moves the shot sideways relative to its own aim
            // direction.
            weaponBaseClone.transform.Translate(Vector3.right * offset);
        }
        else
        {
            weaponsTmpParent.position = new Vector3(weaponPos.x, -4, weaponPos.z);
            weaponsTmpParent.LookAt(mouse2WorldPos);
            // The pellets were set up under this parent at its origin; moving and aiming the
            // parent first, then detaching, leaves them in the world with the fan already rotated.
            weaponsTmpParent.DetachChildren();
        }
    }

    /// <summary>
    /// Reached by a message from SuperWords. Main.main.currentLevel must be 1 to 5 to index
    /// levelPowers.
    /// </summary>
    void LauchSuperWeapon( Vector3 mouse2WorldPos )
    {
        int [] levelPowers = new int[5] { 100, 200, 400, 800, 1600 };
        // Even odds between ten nets at half the level's power and one laser at full power.
        // Random.Range with ints excludes the maximum, so nets land at x -100 to 99 and z -50 to
        // 49.
        if (Random.value < 0.5f )
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject net = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.net);
                net.GetComponent<Net>().Init(levelPowers[Main.main.currentLevel - 1] / 2, new Vector3(Random.Range(-100, 100), 0f, Random.Range(-50, 50)), true);
            }
            // Clearing bSuperWeapon lets DoClick fire normally again, after 0.5 s for nets or 2 s
            // for the laser.
            Invoke("ResetSuperWeapon", 0.5f);
        }
        else
        {
            GameObject lazer = Instantiate(Resources.Load("Prefabs/lazerP")) as GameObject;            
            lazer.GetComponent<Lazer>().Init(mouse2WorldPos, levelPowers[Main.main.currentLevel - 1]);
            Invoke("ResetSuperWeapon", 2.0f);
        }
    }
    void ResetSuperWeapon()
    {
        Main.main.bSuperWeapon = false;        
    }
    void ToggleResting( Transform hit)
    {
        // Only seats 1 and 3 can rest, and only when the press hit that seat's own spider.
        if( ( seatNO == 1 && hit == Main.main.spiders[1] ) || ( seatNO == 3 && hit == Main.main.spiders[3] ) )
        {
            bResting = !bResting;
            // Faces the seat's default yaw, 90 for seat 1 and 270 for seat 3, which lies inside
            // each seat's clamp range.
            transform.rotation = Quaternion.Euler(0, seatNO * 90, 0);
            Color c = new Color(1, 1, 1, bResting ? 0.5f : 1f);
            renderer.material.color = c;
            // seatNO / 2 maps seat 1 to platform 0 and seat 3 to platform 1.
            Main.main.platforms[seatNO / 2].renderer.material.color = c;
            // Marks the press as a UI click, so CheckCanClick does not also fire from it.
            MainGUI.bUIClicked = true;
            if (curWeapon == 3)
            {
                // A resting laser seat parks its aimer far off the field; on waking it takes seat
                // 0's aimer position.
                aimer.position = bResting ? new Vector3(0, 0, 888f) : Main.main.spiders[0].GetComponent<Spider>().aimer.position;
            }
        }
    }

    public void SwitchWeapon(int change)
    {
        if (Main.main.gameState != Main.STATE.Fight)// 非战斗状态无效
            return;
        Transform hit = MainGUI.hit.transform;
        if (hit != null)
        {
            ToggleResting(hit);
        }
        // Values of 100 or more set the weapon directly to change % 100 and restore that weapon's
        // default cost; otherwise the weapon only changes when the press hit seat 0's spider.
        if (change >= 100 || ( hit == Main.main.spiders[0] ) )// 水槽，更改武器等级        
        {
            if ( change >= 100 )
            {
                curWeapon = change % 100;
                eachWeaponCosts[curWeapon] = curWeapon == 1 ? 5 : 1;
            }
            else
            {
                // During the tutorial, switching is allowed only at help state 3 with count 2,
                // where it also completes that step; every other tutorial state blocks it.
                if (Main.main.helpState == 3 && Main.main.helpStateCount == 2)
                {
                    Main.main.helpStateCount = 1;
                    GameObject.Find("help(Clone)").SendMessage("DestroyHaloAndHand");
                }
                else if (Main.main.helpState >= 0)
                    return;
                curWeapon += change;
            }
            // Order matters: wrap the index first, then create or remove the aimer, then set the
            // interval, which reads the new weapon's level.
            SwitchWeaponCheck();// 超出可使用图标时，切换至循环的低一级图标
            SwitchWeaponInit();
            SwitchInterval();            
            GameObject[] gos = GameObject.FindGameObjectsWithTag("ChangeTips");
            foreach (GameObject go in gos)
                Destroy(go);
            Instantiate(Resources.Load("Prefabs/weaponName" + curWeapon));
            // Restores the cost this weapon last had, so each weapon keeps its own bet.
            curWeaponCost = eachWeaponCosts[curWeapon];
            ShowWeaponCost();
            if (Main.main.soundManager != null)
            {
                Main.main.soundManager.PlaySwitchWeapon();
            }
            iTween.ShakeScale(gameObject, iTween.Hash("amount", new Vector3(0, 0, 20.0f), "time", 0.1f, "oncomplete", "ResetTex"));
            MainGUI.bUIClicked = true;
        }
    }
    private void SwitchWeaponCheck()
    {
        // Wraps at both ends: 4 becomes 0 and -1 becomes 3.
        if (curWeapon > 3)
            curWeapon = 0;
        if (curWeapon < 0)
            curWeapon = 3;
    }
    private void SwitchWeaponInit()
    {
        if (curWeapon == 3)
        {
            if (aimer != null)
                return;
            aimer = ((GameObject)Instantiate(Resources.Load("Prefabs/aimer"))).transform;
            // A resting seat gets its new aimer parked off the field.
            if (bResting)
                aimer.position = new Vector3(0, 0, 8888);
        }
        else if (aimer != null)
            Destroy(aimer.gameObject);
    }
    private void SwitchInterval()
    {
        if (curWeapon == 2)
        {
            // Faster firing with level: level 1 gives 0.40 s and level 3 gives 0.30 s.
            curInterval = 0.45f - 0.05f * GameInfo.memberInfo.weapons[curWeapon].level;
        }
        else
        {
            curInterval = 0.4f;
        }
    }
    void SwitchWeaponCost(int change)
    {
        if (Main.main.gameState != Main.STATE.Fight)// 非战斗状态无效
            return;
        if (SwitchWeaponCostHelp(change))
        {
            return;
        }
        // A weapon at level 0 has no consume to bet against, as CheckCanLauch refuses it.
        if (GameInfo.memberInfo.weapons[curWeapon].level == 0)
            return;
        // Weapon 1 changes its bet in steps of 5 and the other weapons in steps of 1.
        int [] steps = new int[4]{ 1, 5, 1, 1};
        if (change > 0)
        {
            curWeaponCost += steps[curWeapon];
        }
        else
        {
            curWeaponCost -= steps[curWeapon];
        }
        WeaponDto weaponDto = GameInfo.memberInfo.weapons[curWeapon];
        // The bet wraps around the level's consume limit. With a limit of 20 and step 5, raising
        // from 20 gives 25, which wraps to 5, and lowering from 5 gives 0, which becomes 20; the
        // change tips show only when no wrap happens.
        if (curWeaponCost > weaponDto.consume[weaponDto.level - 1])
        {
            curWeaponCost = steps[curWeapon];
        }
        else if (curWeaponCost <= 0)
        {
            curWeaponCost = weaponDto.consume[weaponDto.level - 1];
        }
        else
        {
            ShowCostChangeTips(change);
        }
        // Writes the cost back per weapon, so SwitchWeapon restores it later.
        eachWeaponCosts[curWeapon] = curWeaponCost;
        ShowWeaponCost();
        if (Main.main.soundManager != null)
        {
            Main.main.soundManager.PlaySwitchWeaponGrade();
        }
        iTween.ShakeScale(gameObject, new Vector3(0, 0, 20), 0.3f);
    }

    /// <summary>
    /// Returns true when the tutorial blocks the cost change; false lets SwitchWeaponCost go on.
    /// </summary>
    bool SwitchWeaponCostHelp(int nChange)
    {
        // At help state 1 or 2 with count 2, lowering is refused and raising is allowed, showing
        // the digits of the cost plus the pending step.
        if (Main.main.helpStateCount == 2 && ( Main.main.helpState == 1 || Main.main.helpState == 2))// 降低炮弹数立即生效
        {
            if (nChange < 0)
                return true;
            ShowHelpCostChange(true);

            // State 1 completes on any raise; state 2 completes only when the raise starts from
            // 14. Completing swaps the tips for the can-shoot prompt.
            if (Main.main.helpState == 1 || ( Main.main.helpState == 2 && curWeaponCost == 14 ) )
            {
                Main.main.helpStateCount = 1;
                GameObject[] gos = GameObject.FindGameObjectsWithTag("ChangeTips");
                foreach (GameObject go in gos)
                    Destroy(go);
                Instantiate(Resources.Load("Prefabs/helpCanShoot"));// 现在可以发射子弹
                GameObject.Find("help(Clone)").SendMessage("DestroyHaloAndHand");
            }
        }
        else if (Main.main.helpState >= 0)
            return true;
        return false;
    }

    void ShowHelpCostChange(bool bAddone)
    {
        // Only seat 0 drives these digits, and only while the help digit objects exist.
        if (!GameObject.Find("helpTipsNum0") || seatNO > 0)
        {
            return;
        }
        int nPending = bAddone ? 1 : 0;
        // Shows v = cost + pending and 2v as two-digit sprites whose texture offset is digit / 10.
        // With cost 14 plus 1, v = 15 gives offsets 0.1 and 0.5, and 30 gives 0.3 and 0.0; a tens
        // digit is hidden when its value is 9 or less.
        if (curWeaponCost + nPending > 9)
        {
            GameObject.Find("helpTipsNum0").renderer.enabled = true;
            GameObject.Find("helpTipsNum0").renderer.material.mainTextureOffset = new Vector2(0.0f, (curWeaponCost + nPending) / 10 / 10.0f);
        }
        else
        {
            GameObject.Find("helpTipsNum0").renderer.enabled = false;
        }
        GameObject.Find("helpTipsNum1").renderer.material.mainTextureOffset = new Vector2(0.0f, (curWeaponCost + nPending) % 10 / 10.0f);

        if (2 * (curWeaponCost + nPending) > 9)
        {
            GameObject.Find("helpTipsNum2").renderer.enabled = true;
            GameObject.Find("helpTipsNum2").renderer.material.mainTextureOffset = new Vector2(0.0f, 2 * (curWeaponCost + nPending) / 10 / 10.0f);
        }
        else
        {
            GameObject.Find("helpTipsNum2").renderer.enabled = false;
        }
        GameObject.Find("helpTipsNum3").renderer.material.mainTextureOffset = new Vector2(0.0f, 2 * (curWeaponCost + nPending) % 10 / 10.0f);
    }

    void ShowCostChangeTips(int change)
    {
        // Tips are suppressed while the tutorial's can-shoot prompt is on screen.
        if (GameObject.Find("helpCanShoot(Clone)"))
        {
            return;
        }
        GameObject[] gos = GameObject.FindGameObjectsWithTag("ChangeTips");
        foreach (GameObject go in gos)
            Destroy(go);
        if (curWeapon == 1)
        {
            if (change > 0)
            {
                Instantiate(Resources.Load("Prefabs/weaponBetUp5"));
            }
            else
            {
                Instantiate(Resources.Load("Prefabs/weaponBetDown5"));
            }
        }
        else
        {
            if (change > 0)
            {
                Instantiate(Resources.Load("Prefabs/weaponBetUp1"));
            }
            else
            {
                Instantiate(Resources.Load("Prefabs/weaponBetDown1"));
            }
        }
    }
    void ShowWeaponCost()
    {
        if (Main.main.texturesManager != null)
        {
            // Two digits only: a cost of 25 shows weaponNums[2] and weaponNums[5].
            weaponCostShow0.mainTexture = Main.main.texturesManager.weaponNums[curWeaponCost / 10 % 10];
            weaponCostShow1.mainTexture = Main.main.texturesManager.weaponNums[curWeaponCost % 10];
        }
    }

    /// <summary>
    /// Returns true when the tutorial blocks the shot. Without a tutorial (helpState below 0) it
    /// never blocks.
    /// </summary>
    bool DoHelpLauch()
    {
        if (Main.main.helpState < 0)
        {
            return false;
        }
        // Below count 2 a shot is allowed unless HelpManager is in its dead time. At count 1 in
        // states 0 or 3 the shot also completes the step, and the count always drops back to 0.
        if (Main.main.helpStateCount < 2)// 不能发炮弹
        {
            if (!(GameObject.Find("help(Clone)").GetComponent<HelpManager>().bDeadTime))
            {
                if (Main.main.helpStateCount == 1 && ( Main.main.helpState == 0 || Main.main.helpState == 3 ) )
                {
                    GameObject.Find("help(Clone)").SendMessage("CompleteOne");
                }
                Main.main.helpStateCount = 0;
                return false;
            }
        }
        // Reached at count 2 or more, or during dead time; both block the shot.
        return true;
    }

    void Anim()
    {
        curTex++;
        SetCurTex();
    }
    void SetCurTex()
    {
        if (Main.main.texturesManager != null)
        {
            // The two frames for each weapon alternate by the parity of curTex.
            renderer.material.mainTexture = Main.main.texturesManager.spiderTexs[curWeapon, curTex % 2];
        }

    }
    void ResetTex()
    {
        CancelInvoke("Anim");
        curTex = 0;
        SetCurTex();
    }
    /// <summary>
    /// Copies firing state from another seat's spider; seatNO is not copied and stays this object's
    /// own.
    /// </summary>
    public void CloneSpider(Spider fromSpider)
    {
        curTex = fromSpider.curTex;
        curWeapon = fromSpider.curWeapon;
        curWeaponCost = fromSpider.curWeaponCost;
        // Array assignment shares one array, so later cost changes on either spider show in both.
        eachWeaponCosts = fromSpider.eachWeaponCosts;
        coldTime = fromSpider.coldTime;
        curInterval = fromSpider.curInterval;
        timeRunningFire = fromSpider.timeRunningFire;
        // Gets its own aimer, since aimers are per spider, parked off the field because the clone
        // starts resting.
        if (curWeapon == 3)
        {
            aimer = ((GameObject)Instantiate(Resources.Load("Prefabs/aimer"))).transform;
            aimer.position = new Vector3(0, 0, 8888); 
        }
        weaponsTmpParent = fromSpider.weaponsTmpParent;
        weaponCostShow0 = fromSpider.weaponCostShow0;
        weaponCostShow1 = fromSpider.weaponCostShow1;
        bResting = true;
        ResetTex();
    }
}
