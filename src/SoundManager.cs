/*
 * Holds the game's audio clips, loaded once from Resources when the manager is built, and plays
 * them through two AudioSources found in the scene: the one on "bg" for background music and the
 * one on "battleCamera" for effects. Music switching stops the music source, swaps its clip and
 * starts it again only when GameInfo.memberInfo.musicState is on. Each effect method first checks
 * GameInfo.memberInfo.soundState and returns silently when it is off. Most effects use PlayOneShot
 * so they can overlap, while the attack voice clips become the effect source's own clip and play
 * only when that source is idle. The constructor reads Main.main.currentLevel, so it must run
 * after the level is set and after both scene objects exist.
 */
using UnityEngine;

public class SoundManager {
    
    /// <summary>
    /// Effect source, taken from the "battleCamera" object; PlayBattack and PlayBattack2 overwrite
    /// its clip.
    /// </summary>
    public AudioSource audioSound;
	/// <summary>
	/// Music source from the "bg" object; each Switch...BG method replaces its clip.
	/// </summary>
	public AudioSource audioMusic;
    //声音基本数据
    private AudioClip bgMusic;
    private AudioClip ALittleGolds;
    private AudioClip ManyGolds;
    private AudioClip DirectBullet;
    private AudioClip ShootAt;
    private AudioClip MultiBullet;
    private AudioClip RangeBomb;
    private AudioClip SwitchWeapon;
    private AudioClip SwitchWeaponGrade;
    private AudioClip ShuiPao;
    /// <summary>
    /// Five clips loaded from Sounds/BAttack0 to Sounds/BAttack4, picked at random by PlayBattack.
    /// </summary>
    private AudioClip[] BAttack;
    /// <summary>
    /// Three clips loaded from Sounds/Attack0 to Sounds/Attack2, picked at random by PlayBattack2.
    /// </summary>
    private AudioClip[] BAttack2;
    private AudioClip ShowTask;
    private AudioClip Surprise;
    private AudioClip LittleGameOver;
    private AudioClip LittleGameResult;
    private AudioClip LittleGameBg;
    private AudioClip MuchCoinBg;
	private AudioClip Bomb;
	private AudioClip Jump;	
    public SoundManager()
    {
		//得到audioSource
		audioMusic=GameObject.Find("bg").audio;
		audioSound=GameObject.Find("battleCamera").audio;
        //读取和获取基本声音资源
        bgMusic = (AudioClip)Resources.Load("Sounds/MusicBg" + (Main.main.currentLevel - 1));
		// This only assigns the clip; nothing plays until a Switch method calls Play.
		audioMusic.clip=bgMusic;

        // Loaded from the same path as MuchCoinBg below, so SwitchSmallGameBG and SwitchMuchCoinBG
        // play the same asset.
        LittleGameBg = (AudioClip)Resources.Load("Sounds/MuchCoinBg");
        ALittleGolds = (AudioClip)Resources.Load("Sounds/CoinLittle");
        ManyGolds = (AudioClip)Resources.Load("Sounds/CoinMuch");

        DirectBullet = (AudioClip)Resources.Load("Sounds/WangDan");
        ShootAt = (AudioClip)Resources.Load("Sounds/ShootAt");
        MultiBullet = (AudioClip)Resources.Load("Sounds/MultiBullet");
        RangeBomb = (AudioClip)Resources.Load("Sounds/JuJi");

        SwitchWeapon = (AudioClip)Resources.Load("Sounds/SwitchWeapon");
        SwitchWeaponGrade = (AudioClip)Resources.Load("Sounds/SwitchWeaponGrade");
        ShuiPao = (AudioClip)Resources.Load("Sounds/ShuiPao");
        LittleGameResult = (AudioClip)Resources.Load("Sounds/LittleGameResult");
        MuchCoinBg = (AudioClip)Resources.Load("Sounds/MuchCoinBg");

        // These sizes must match the Random.Range upper bounds used in PlayBattack (5) and
        // PlayBattack2 (3).
        BAttack = new AudioClip[5];
        BAttack2 = new AudioClip[3];

        for (int i = 0; i < 5; i++)
        {
            BAttack[i] = (AudioClip)Resources.Load("Sounds/BAttack"+i);
        }
        for (int i = 0; i < 3; i++)
        {
            BAttack2[i] = (AudioClip)Resources.Load("Sounds/Attack"+i);
        }

        ShowTask = (AudioClip)Resources.Load("Sounds/ShowTask");
        Surprise = (AudioClip)Resources.Load("Sounds/Surprise");
        LittleGameOver = (AudioClip)Resources.Load("Sounds/LittleGameOver");
		Jump=(AudioClip)Resources.Load("Sounds/Jump");
		Bomb=(AudioClip)Resources.Load("Sounds/Bomb0");
    }

    public void SwitchBattleBG()
    {
        // The clip is replaced even when music is off, so a later Play call starts the right
        // track.
        audioMusic.Stop();
        audioMusic.clip = bgMusic;
		if(GameInfo.memberInfo.musicState)
        	audioMusic.Play();		
    }

    public void SwitchSmallGameBG()
    {
        audioMusic.Stop();
        audioMusic.clip = LittleGameBg;
		if(GameInfo.memberInfo.musicState)
        audioMusic.Play();		
    }

    public void SwitchMuchCoinBG()
    {
        audioMusic.Stop();
        audioMusic.clip = MuchCoinBg;
		if(GameInfo.memberInfo.musicState)
        audioMusic.Play();		
    }

    /// <summary>
    /// nWeapon 0 to 3 selects a firing sound; any other value plays nothing.
    /// </summary>
    public void PlayBulletSounds(int nWeapon)
    {
        if (!GameInfo.memberInfo.soundState)
        {
            return;
        }

        switch (nWeapon)
        {
        case 0:
            audioSound.PlayOneShot(DirectBullet);
            break;
        case 1:
            audioSound.PlayOneShot(ShootAt);
            break;
        case 2:
            audioSound.PlayOneShot(MultiBullet);
            break;
        case 3:
            audioSound.PlayOneShot(RangeBomb);
            break;
        }
    }

    public void PlayGoldSounds(int nGold)
    {
        if (!GameInfo.memberInfo.soundState)
        {
            return;
        }

        // The threshold is 20: 19 coins play the small clip, and 20 or more play the large one.
        if (nGold < 20)
        {
            audioSound.PlayOneShot(ALittleGolds);
        }
        else
        {
            audioSound.PlayOneShot(ManyGolds);
        }
    }

    public void PlaySwitchWeapon()
    {
        if (!GameInfo.memberInfo.soundState)
        {
            return;
        }
        audioSound.PlayOneShot(SwitchWeapon);
    }

    public void PlaySwitchWeaponGrade()
    {
        if (!GameInfo.memberInfo.soundState)
        {
            return;
        }
        audioSound.PlayOneShot(SwitchWeaponGrade);
    }

    public void PlayShuiPao()
    {
        if (!GameInfo.memberInfo.soundState)
        {
            return;
        }
        audioSound.PlayOneShot(ShuiPao);
    }

    /// <summary>
    /// Chooses between the two attack-voice sets by comparing award with a per-level threshold: 8
    /// for level 1, 15 for level 2, 20 for levels 3 and 4, and 30 for level 5. On level 2, an award
    /// of 15 calls PlayBattack2 and 16 calls PlayBattack. Levels outside 1 to 5 play nothing.
    /// soundState is checked by the called methods, not here.
    /// </summary>
    public void PlayAttackSounds(int award)
    {
        switch (Main.main.currentLevel)
        {
        case 1:
            if (award>8)
                PlayBattack();
            else
                PlayBattack2(); 
            break;
        case 2:
            if (award>15)
                PlayBattack();
            else
                PlayBattack2();
            break;
        case 3:
            if (award>20)
                PlayBattack();
            else
                PlayBattack2();
            break;
        case 4:
            if (award>20)
                PlayBattack();
            else
                PlayBattack2();
            break;
        case 5:
            if (award>30)
                PlayBattack();
            else
                PlayBattack2();
            break;
        }
    }

    public void PlayBattack()
    {
        if (!GameInfo.memberInfo.soundState)
        {
            return;
        }

        // This method replaces audioSound.clip and calls Play, so the isPlaying guard keeps a
        // running clip from being cut off; a call made while a clip plays is simply dropped.
        if (!audioSound.isPlaying)
        {
            // Integer Random.Range excludes its upper bound, which gives indexes 0 to 4 for the
            // five-entry array.
            audioSound.clip=BAttack[Random.Range(0,5)];
            audioSound.Play();
        }
    }

    public void PlayBattack2()
    {
        if (!GameInfo.memberInfo.soundState)
        {
            return;
        }

        if (!audioSound.isPlaying)
        {
            // Indexes 0 to 2 cover the three-entry BAttack2 array.
            audioSound.clip = BAttack2[Random.Range(0, 3)];
            audioSound.Play();
        }
    }

    public void PlayLittleGameOver()
    {
        if (!GameInfo.memberInfo.soundState)
        {
            return;
        }

        audioSound.PlayOneShot(LittleGameOver);
    }

    public void PlayLittleGameResult() 
    {
        if (!GameInfo.memberInfo.soundState)
        {
            return;
        }

        audioSound.PlayOneShot(LittleGameResult);
    }

    public void PlaySurprise()
    {
        if (!GameInfo.memberInfo.soundState)
        {
            return;
        }
        audioSound.PlayOneShot(Surprise);
    }

    public void PlayShowTask()
    {
        if (!GameInfo.memberInfo.soundState)
        {
            return;
        }
        audioSound.PlayOneShot(ShowTask);
    }

    public void PlayJump()
    {	
		if (!GameInfo.memberInfo.soundState)
            return;
		audioSound.PlayOneShot(Jump);
    }
	
    public void PlayBomb()
    {
		if (!GameInfo.memberInfo.soundState)
            return;
		audioSound.PlayOneShot(Bomb);
    }


}
