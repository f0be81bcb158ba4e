/*
 * Loads the game's textures and materials from Resources into public fields that other code reads:
 * animation frame sets, level backgrounds, weapon frames, digit images, honor icons and spider
 * images. The constructor runs the Init methods in a fixed order. InitMultiTexs must come before
 * InitBackgrounds, because InitBackgrounds writes slot 8 of the multiTexs array that InitMultiTexs
 * allocates. Background loading reads Main.main.currentLevel and writes straight onto the "bg" and
 * "bgLayer0" scene objects. Insect frames are not loaded here; InitInsectsTexs builds them from a
 * list the caller supplies, releasing the previous set first.
 */
using UnityEngine;

/// <summary>
/// Textures manager.负责初始化控制管理游戏中所有贴图资源
/// </summary>
public class TexturesManager {

    //multi Tex
    public Texture[][] multiTexs;
    //bg
    public Texture2D bg;
    /// <summary>
    /// Foreground layer for the level; it stays null on level 5, where bgLayer0 is hidden instead.
    /// </summary>
    public Texture2D bgFore;

    //insects
    public Texture2D[,,] insectsTexs;
    /// <summary>
    /// Ten name images, i00 to i09 under Task/InsectNames.
    /// </summary>
    public Texture2D[] insectsNames;
    /// <summary>
    /// Indexed by type * 5 + profession; the x and y components repeat that type and profession.
    /// </summary>
    public Vector4[] insectTexVec4;

    //materials
    public Material normalMaterial;
    public Material diffuseMaterial;
    public Material emmisiveMaterial;

    //weapons
    public Texture2D[,] weaponsTexs;

    //Nums
    public Texture2D[] coinNums;
    /// <summary>
    /// Like coinNums, this has eleven entries: the digits 0 to 9 plus one more image at index 10.
    /// </summary>
    public Texture2D[] coinNums2;
    public Texture2D[] timeNums;
    public Texture2D[] weaponNums;
    public Texture2D[] taskPanelNums;
    public Texture2D[] taskShowNums;

	//honors
	public Texture2D[] honors;	
	/// <summary>
	/// Parallel to honors: entry i comes from Honor/hd_(i+1).
	/// </summary>
	public Texture2D[] honorsBig;

    //spiders
    public Texture2D[,] spiderTexs;

    /// <summary>
    /// A path that is missing from Resources gives a null entry from Resources.Load instead of
    /// failing here.
    /// </summary>
    public TexturesManager()
    {
        InitMultiTexs();
        InitBackgrounds();
        InitInsectTexVec4();
        InitInsectNames();
        InitMaterials();
        InitWeaponsTexs();
        InitNumTexs();
        InitHonorTexs();
        InitSpiderTexs();
    }

    private void InitMultiTexs()
    {
        // Frame counts per slot, paired by index with texsPath. Slot 8 has an empty path and is
        // skipped below; only InitBackgrounds fills it.
        int[] texsNum = new int[] { 11, 6, 3, 11, 14, 5, 13, 10, 15, 16, 13, 7, 4 };
        string[] texsPath = new string[] { "GoldWorld/RotatingCoin/jinbi00", "Light/100", "Net/Net0", "Bomb/Die0", "GoldNet/huangjw_000", "Lazer/Purple/zs", "EnergyBar/nengliang0", "Halo/lan0", "", "GoldWorld/GoldBox/Open/BX00", "GoldWorld/CoinGetter/j00", "PaoPao/0/bpaopao_000", "LineConnect/lineHalo" };
        // Only the outer array is allocated here; MyLoad allocates each inner array, so
        // multiTexs[8] stays null unless InitBackgrounds loads it.
        multiTexs = new Texture[texsNum.Length][];

        for (int i = 0; i < texsNum.Length; i++)
        {
            if (i != 8)
            {
                MyLoad(i, texsNum[i], texsPath[i]);
            }
        }
    }

    /// <summary>
    /// Fills one multiTexs slot with texsNum frames, each named path plus a two-digit index: frames
    /// 0 to 9 get a leading zero and later frames use the number as is. For "Net/Net0", frame 2
    /// becomes "Net/Net002"; for slot 4, frame 12 becomes "GoldNet/huangjw_00012".
    /// </summary>
    private void MyLoad(int slot, int texsNum, string path)
    {
        multiTexs[slot] = new Texture2D[texsNum];

        for (int i = 0; i < texsNum; i++)
        {
            if (i < 10)
            {
                multiTexs[slot][i] = (Texture2D)Resources.Load(path + "0" + i);
            }
            else
            {
                multiTexs[slot][i] = (Texture2D)Resources.Load(path + i);
            }
        }
    }

    private void InitBackgrounds()
    {
        // Zero-based level index: level 3 gives 2, the only level that also loads the 15-frame set
        // into slot 8.
        int levelIndex = Main.main.currentLevel - 1;

        if (levelIndex == 2)
        {
            MyLoad(8, 15, "Background/fall/pub_000");
        }

        // The level index is appended after "bg0": index 2 loads Background/bg02, and its
        // foreground below loads Background/bg020.
        bg = (Texture2D)Resources.Load("Background/bg0" + levelIndex);
        GameObject.Find("bg").renderer.material.mainTexture = bg;

        if (levelIndex != 4)
        {
            bgFore = (Texture2D)Resources.Load("Background/bg0" + levelIndex + "0");
            GameObject.Find("bgLayer0").renderer.material.mainTexture = bgFore;
        }
        else
        {
            // Level index 4 has no foreground layer, so the object is deactivated and bgFore is
            // not loaded.
            GameObject.Find("bgLayer0").active = false;
        }
    }

    /// <summary>
    /// insectTypes is read as groups of six values: an insect type id from 0 to 8, then one flag
    /// for each profession 0 to 4, where a value above zero loads that profession's frames. Some
    /// types pass over certain professions by advancing i without reading the flag, which leaves
    /// those slots null. For example, {2, 1, 1, 0, 1, 1} loads type 2 professions 0 and 4, and its
    /// flags for professions 1 and 3 are ignored. The array length must be a multiple of six.
    /// </summary>
    public void InitInsectsTexs(int[] insectTypes)
    {
        // Dropping the old array before UnloadUnusedAssets lets textures referenced only by that
        // array be released.
        insectsTexs = null;
        Resources.UnloadUnusedAssets();

        insectsTexs = new Texture2D[Main.INSECTS_TYPES_NUM, Main.INSECTS_PROFESSIONS_NUM, Main.INSECTS_TEXS_NUM];

        // i advances inside the switch: one step for the id, then five steps inside each case.
        for (int i = 0; i < insectTypes.Length; )
        {
            // An id outside 0 to 8 matches no case and moves i on by one step only, so the next
            // value is read as an id.
            switch (insectTypes[i++])
            {
                case 0:
                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(0, 0, "bugs/Bee/normal/X00");
                    }

                    // Type 0 loads nothing for profession 1; its flag is skipped without being
                    // read.
                    i++;

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(0, 2, "bugs/Bee/magic/F00");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(0, 3, "bugs/Bee/warrior/Z00");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(0, 4, "bugs/Bee/wealth/cz00");
                    }
                    break;

                case 1:
                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(1, 0, "bugs/PiaoChong/normal/PC00");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(1, 1, "bugs/PiaoChong/leader/lingzhu");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(1, 2, "bugs/PiaoChong/magic/mofashi");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(1, 3, "bugs/PiaoChong/warrior/zhanshi");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(1, 4, "bugs/PiaoChong/wealth/caizhu");
                    }
                    break;

                case 2:
                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(2, 0, "bugs/tanglang/normal/P00");
                    }

                    // Type 2 skips profession 1 here and profession 3 below.
                    i++;

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(2, 2, "bugs/tanglang/magic/F00");
                    }

                    i++;

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(2, 4, "bugs/tanglang/wealth/C00");
                    }
                    break;

                case 3:
                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(3, 0, "bugs/DuJiaoXian/normal/T00");
                    }

                    i++;

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(3, 2, "bugs/DuJiaoXian/magic/F00");
                    }

                    i++;

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(3, 4, "bugs/DuJiaoXian/wealth/CZ00");
                    }
                    break;

                case 4:
                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(4, 0, "bugs/Butterfly/normal/PM00");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(4, 1, "bugs/Butterfly/leader/LZ00");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(4, 2, "bugs/Butterfly/magic/FS00");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(4, 3, "bugs/Butterfly/warrior/Z00");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(4, 4, "bugs/Butterfly/wealth/CZ00");
                    }
                    break;

                case 5:
                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(5, 0, "bugs/Maomao/normal/P00");
                    }

                    i++;

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(5, 2, "bugs/Maomao/magic/F00");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(5, 3, "bugs/Maomao/warrior/M00");
                    }

                    // Type 5 also skips profession 4, which keeps the six-value step.
                    i++;
                    break;

                case 6:
                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(6, 0, "bugs/XieZi/normal/pmxie00");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(6, 1, "bugs/XieZi/leader/lingzhu");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(6, 2, "bugs/XieZi/magic/mfx00");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(6, 3, "bugs/XieZi/warrior/ZS");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(6, 4, "bugs/XieZi/wealth/caizhu");
                    }
                    break;

                case 7:
                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(7, 0, "bugs/PangXie/normal/p00");
                    }

                    // Type 7 skips the flags for professions 1 and 2.
                    i += 2;

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(7, 3, "bugs/PangXie/warrior/FS00");
                    }

                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(7, 4, "bugs/PangXie/wealth/CZ00");
                    }
                    break;

                case 8:
                    if (insectTypes[i++] > 0)
                    {
                        InitInsectsTexsHelper(8, 0, "bugs/BaoxiangChong/normal/b00");
                    }

                    // Type 8 loads only profession 0 and skips the remaining four flags.
                    i += 4;
                    break;
            }
        }
    }

    /// <summary>
    /// Builds one entry for each type and profession, 9 × 5 = 45, in row order, so index = type * 5
    /// + profession; for example, index 27 is (5, 2, 17, 11). Only the first two components follow
    /// this pattern; the last two are values set per entry.
    /// </summary>
    private void InitInsectTexVec4()
    {
        insectTexVec4 = new Vector4[45];
        insectTexVec4[0] = new Vector4(0, 0, 6, 6);
        insectTexVec4[1] = new Vector4(0, 1, 20, 14);
        insectTexVec4[2] = new Vector4(0, 2, 11, 5);
        insectTexVec4[3] = new Vector4(0, 3, 16, 10);
        insectTexVec4[4] = new Vector4(0, 4, 11, 5);

        insectTexVec4[5] = new Vector4(1, 0, 6, 0);
        insectTexVec4[6] = new Vector4(1, 1, 6, 0);
        insectTexVec4[7] = new Vector4(1, 2, 6, 0);
        insectTexVec4[8] = new Vector4(1, 3, 6, 0);
        insectTexVec4[9] = new Vector4(1, 4, 6, 0);

        insectTexVec4[10] = new Vector4(2, 0, 11, 5);
        insectTexVec4[11] = new Vector4(2, 1, 11, 5);
        insectTexVec4[12] = new Vector4(2, 2, 11, 5);
        insectTexVec4[13] = new Vector4(2, 3, 11, 5);
        insectTexVec4[14] = new Vector4(2, 4, 11, 5);

        insectTexVec4[15] = new Vector4(3, 0, 11, 5);
        insectTexVec4[16] = new Vector4(3, 1, 11, 5);
        insectTexVec4[17] = new Vector4(3, 2, 11, 5);
        insectTexVec4[18] = new Vector4(3, 3, 11, 5);
        insectTexVec4[19] = new Vector4(3, 4, 11, 5);

        insectTexVec4[20] = new Vector4(4, 0, 15, 9);
        insectTexVec4[21] = new Vector4(4, 1, 6, 6);
        insectTexVec4[22] = new Vector4(4, 2, 15, 9);
        insectTexVec4[23] = new Vector4(4, 3, 15, 9);
        insectTexVec4[24] = new Vector4(4, 4, 6, 6);

        insectTexVec4[25] = new Vector4(5, 0, 21, 0);
        insectTexVec4[26] = new Vector4(5, 1, 6, 6);
        insectTexVec4[27] = new Vector4(5, 2, 17, 11);
        insectTexVec4[28] = new Vector4(5, 3, 6, 6);
        insectTexVec4[29] = new Vector4(5, 4, 6, 6);

        insectTexVec4[30] = new Vector4(6, 0, 14, 8);
        insectTexVec4[31] = new Vector4(6, 1, 6, 6);
        insectTexVec4[32] = new Vector4(6, 2, 6, 5);
        insectTexVec4[33] = new Vector4(6, 3, 18, 12);
        insectTexVec4[34] = new Vector4(6, 4, 6, 6);

        insectTexVec4[35] = new Vector4(7, 0, 31, 18);
        insectTexVec4[36] = new Vector4(7, 1, 31, 18);
        insectTexVec4[37] = new Vector4(7, 2, 31, 18);
        insectTexVec4[38] = new Vector4(7, 3, 11, 11);
        insectTexVec4[39] = new Vector4(7, 4, 11, 11);

        insectTexVec4[40] = new Vector4(8, 0, 16, 0);
        insectTexVec4[41] = new Vector4(8, 1, 16, 0);
        insectTexVec4[42] = new Vector4(8, 2, 16, 0);
        insectTexVec4[43] = new Vector4(8, 3, 16, 0);
        insectTexVec4[44] = new Vector4(8, 4, 16, 0);
    }

    /// <summary>
    /// Makes one profession reuse another profession's frames of the same type by copying
    /// references, so both slots point at the same Texture2D objects and nothing new is loaded.
    /// </summary>
    private void CopyTexs(int type, int profession, int profession2)
    {
        for (int i = 0; i < Main.INSECTS_TEXS_NUM; i++)
        {
            insectsTexs[type, profession, i] = insectsTexs[type, profession2, i];
        }
    }

    /// <summary>
    /// Loads Main.INSECTS_TEXS_NUM frames with the same two-digit naming as MyLoad: for
    /// "bugs/XieZi/normal/pmxie00", frame 7 becomes "bugs/XieZi/normal/pmxie0007".
    /// </summary>
    private void InitInsectsTexsHelper(int type, int profession, string path)
    {
        for (int i = 0; i < Main.INSECTS_TEXS_NUM; i++)
        {
            if (i < 10)
            {
                insectsTexs[type, profession, i] = (Texture2D)Resources.Load(path + "0" + i);
            }
            else
            {
                insectsTexs[type, profession, i] = (Texture2D)Resources.Load(path + i);
            }
        }
    }

    private void InitInsectNames()
    {
        insectsNames = new Texture2D[10];
        for (int i = 0; i < 10; i++)
        {
            // Names run from i00 to i09; the "0" prefix only works for single digits.
            insectsNames[i] = (Texture2D)Resources.Load("Task/InsectNames/i0" + i);
        }
    }

    private void InitMaterials()
    {
        normalMaterial = (Material)Resources.Load("Materials/normalMaterial");
        diffuseMaterial = (Material)Resources.Load("Materials/diffuseMaterial");
        emmisiveMaterial = (Material)Resources.Load("Materials/emmisiveMaterial");
    }

    private void InitWeaponsTexs()
    {
        // paths is indexed by weapon type, so Main.WEAPONS_TYPES_NUM must not exceed its four
        // entries. Types 1 and 3 share the c_000 prefix but load from their own numbered folders.
        weaponsTexs = new Texture2D[Main.WEAPONS_TYPES_NUM, Main.WEAPONS_TEXS_NUM];
        string[] paths = new string[] { "/b_000", "/c_000", "/a_000", "/c_000" };

        for (int i = 0; i < Main.WEAPONS_TYPES_NUM; i++)
        {
            for (int j = 0; j < Main.WEAPONS_TEXS_NUM; j++)
            {
                if (j < 10)
                {
                    // Type 2 frame 4 becomes "Weapon/2/a_00004", and frame 11 in the branch below
                    // becomes "Weapon/2/a_00011".
                    weaponsTexs[i, j] = (Texture2D)Resources.Load("Weapon/" + i + paths[i] + "0" + j);
                }
                else
                {
                    weaponsTexs[i, j] = (Texture2D)Resources.Load("Weapon/" + i + paths[i] + j);
                }
            }
        }
    }

    private void InitNumTexs()
    {
        timeNums = new Texture2D[10];
        weaponNums = new Texture2D[10];
        coinNums = new Texture2D[11];
        coinNums2 = new Texture2D[11];
        taskPanelNums = new Texture2D[10];
        taskShowNums = new Texture2D[10];

        for (int i = 0; i < 10; i++)
        {
            timeNums[i] = (Texture2D)Resources.Load("Time/" + i);
            weaponNums[i] = (Texture2D)Resources.Load("WeaponNums/" + i);
            coinNums[i] = (Texture2D)Resources.Load("coinNums/1sz/" + i);
            coinNums2[i] = (Texture2D)Resources.Load("coinNums/2sz/" + i);
            taskPanelNums[i] = (Texture2D)Resources.Load("Task/TaskPanelNums/" + i);
            taskShowNums[i] = (Texture2D)Resources.Load("Task/TaskShowNums/" + i);
        }

        // The two coin digit sets hold an eleventh image, loaded from the file named 10 in each
        // folder.
        coinNums[10] = (Texture2D)Resources.Load("coinNums/1sz/" + 10);
        coinNums2[10] = (Texture2D)Resources.Load("coinNums/2sz/" + 10);
    }

    private void InitHonorTexs()
    {
        honors = new Texture2D[8];
		honorsBig = new Texture2D[8];
		
        for (int i = 0; i < 8; i++)
        {
            // File numbers are 1-based: entry 0 loads Honor/ch_1 and Honor/hd_1.
            honors[i] = (Texture2D)Resources.Load("Honor/ch_" + (i + 1));
            honorsBig[i] = (Texture2D)Resources.Load("Honor/hd_"+(i+1));
        }
    }

    private void InitSpiderTexs()
    {
        spiderTexs = new Texture2D[4, 2];
        for (int i = 0; i < 4; i++)
        {
            // j takes only the values 0 and 3. The column j / 3 is 0 and then 1, while the suffix
            // (5 - j) / 3 is 1 and then 0; the division runs before the string concatenation. So
            // spiderTexs[2, 0] loads Spider/spider201 and spiderTexs[2, 1] loads Spider/spider200.
            for (int j = 0; j < 6; j += 3)
            {
                spiderTexs[i, j / 3] = (Texture2D)Resources.Load("Spider/spider" + i + "0" + (5 - j) / 3);
            }
        }
    }
}
