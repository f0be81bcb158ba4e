/*
 * Decides whether shots hit insects and tracks the super weapon charge. Bet divides GetAddRate by
 * the insect's award and rolls Random.value against the result. On a hit with bKill, it goes
 * through Kill to the insect's Attacked; on a miss, it calls BeAttacking. UpdateSuperWeapon fills
 * superWeaponPower toward 1 and swaps the energy bar texture.
 */
using UnityEngine;

public class GoldManager
{
	public int outgoings;
	public int income;
	public int goldBoxType;
	public int goldBoxGold;
	public float superWeaponPower;
	public Material superWeaponM;
	
	public GoldManager ()
	{
		CheckIAPHand ();
		superWeaponM = GameObject.Find ("energyBar").renderer.material;
	}

	public void ResetGold ()
	{
		GameInfo.memberInfo.gold = 500;
	}

	public bool Bet (int nValue, InsectBase insect, bool bKill)
	{
		if (nValue > 0) {
			// For example, a rate of 1.1 on an award-5 insect gives a 0.22 chance of a hit.
			float fRate = GetAddRate() / insect.award;
			float fRand = Random.value;
			if (Main.main.helpState >= 0) {
				fRate = 1;
			}
			if (Main.main.bSuperWeapon) {
				// A rate of 0.2 with value 8 becomes 0.4 with 4, then 0.8 with 2; integer halving
				// rounds down, so 5 becomes 2.
				while (nValue > 1 && fRate <= 0.5f) {
					nValue /= 2;
					fRate *= 2;
				}
				if (insect.isSpecial) {
					// A rate of -1 is below any Random.value, so special insects cannot be hit
					// while the super weapon is on.
					fRate = -1;
				}
			}
			if (fRand < fRate) {
				if (bKill) {
					Kill (nValue, insect);
				}
				return true;
			} else {
				insect.BeAttacking ();
			}
		}
		return false;
	}

	public void Kill (int nValue, InsectBase insect)
	{
		if (Main.main.currentLevel == 5 && Main.main.helpState == -1) {
			if (insect.award == 2 || insect.award == 5) {
				// On level 5 outside help, a 5% roll may start a line node instead of attacking
				// the insect directly.
				if (LineHalo.tryingConnected == 0 && Random.value < 0.05f) {
					LineHalo.CreateLineNode (nValue, insect);
					return;
				}
			}
		}
		insect.Attacked (nValue);
	}

	float GetAddRate ()
	{
		// For example, honor 0 with 700 gold gives 1.1, and on level 5 that becomes 0.99.
		int honor = Main.main.nextHonor - 1;
		int mGold = GameInfo.memberInfo.gold;
		float fRate = 1;
		if (honor < 0) {
			if (mGold < 500) {
				fRate = 1.3f;
			} else {
				fRate = 1.2f;
			}
		} else if (honor < 1) {
			if (mGold < 500) {
				fRate = 1.15f;
			} else if (mGold < 1000) {
				fRate = 1.1f;
			} else {
				fRate = 1.08f;
			}
		} else if (honor < 2) {
			if (mGold < 500) {
				fRate = 1.08f;
			} else if (mGold < 2000) {
				fRate = 1.06f;
			} else {
				fRate = 1.05f;
			}
		} else if (honor < 7) {
			if (mGold < 500) {
				fRate = 1.05f;
			} else if (mGold < 2000) {
				fRate = 1.03f;
			} else if (mGold < 10000) {
				fRate = 1.02f;
			} else if (mGold < 30000) {
				fRate = 1.01f;
			} else if (mGold < 50000) {
				fRate = 1.005f;
			}
		}
		switch (Main.main.currentLevel) {
		case 2:
			fRate *= 0.9f;
			break;
		case 5:
			fRate *= 0.9f;
			break;
		}
		return fRate;
	}

	public void CheckCurrentGold ()
	{
		CheckNoMoney ();
		CheckIAPHand ();
	}

	public void UpdateSuperWeapon (float fNum)
	{
		if (superWeaponPower >= 1) {
			return;							
		}
		int[] arrValues = new int[] {100, 200, 400, 800, 1600};
		// Levels 1 to 5 index the divisor; on level 1, fNum 500 adds 500 / 100 / 100 = 0.05.
		superWeaponPower += fNum / 100f / arrValues [Main.main.currentLevel - 1];	
		if (superWeaponPower >= 1) {
			superWeaponPower = 1;
			GameObject.Find ("guiFunctions").SendMessage ("CreateUIPrefab", "superWords");
		}
		// Power from 0 to 1 maps to frame index 0 to 12.
		superWeaponM.mainTexture = Main.main.texturesManager.multiTexs [6] [(int)(superWeaponPower * 12)];
	}

	void CheckNoMoney ()
	{
		if (GameInfo.memberInfo.gold <= 0 && GameObject.FindWithTag ("Weapon") == null) {
			GameObject.Find ("guiFunctions").SendMessage ("CreateUIPrefab", "noMoney");
		}
	}

	void CheckIAPHand ()
	{
		if (GameInfo.memberInfo.gold <= 200) {
			GameObject.Find ("guiFunctions").SendMessage ("CreateUIPrefab", "hand");
		}
	}
}
