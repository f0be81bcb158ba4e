/*
 * Gives one insect its behaviour, while subclasses supply textures, per-frame movement and return
 * to the object pool. Init reads the award from the type and profession table, and Update moves
 * the insect only while fighting, unpaused, unhit and not a Member. A hit runs Attacked and
 * AddPaoPao, then MakeCoins after 0.5 s and Die after 1 s. Die pools the object before running
 * respawn, help, small-game, gold box and task follow-ups.
 */
using UnityEngine;

public abstract class InsectBase : MonoBehaviour
{	
	public enum MEMBER_TYPE
	{
		None,
		Member,
		Sequential,
		Single,
		Climb,
		NewSingle,
		NewMember
	}
	
	public int type;
	public int profession;
	public int scale;
	public int award;
	public int rate;
	public float moveSpeed;
	public float speedBackup;
	public MEMBER_TYPE memberType;
	public bool isSpecial;
	public bool bPause;
	public bool bLined;
	public bool bAttacked;
	public bool bOneLife;
	public bool bDonotMakeCoins;
	protected Texture2D[, , ] insectTexs;
	protected int locusNO;
	protected int round;
	protected int roundMax;
	protected float pathPercent;
	protected Vector3[] path;
	
	protected abstract void changeTextures ();
	
	protected abstract void UpdatePerFrame ();
	
	protected abstract void PushStack ();

	private void InitCommon ()
	{
		rate = 0;
		award = GameInfo.INSECTS_AWARDS [type, profession];
		// Clears every per-life flag, so an insect reused through Init starts unhit and unpaused.
		bPause = bLined = isSpecial = bAttacked = bOneLife = bDonotMakeCoins = false;
		if (Main.main.texturesManager != null) {
			insectTexs = Main.main.texturesManager.insectsTexs;
		}
	}

	protected void Init (int nType, int nProfession)
	{
		type = nType;
		profession = nProfession;
		InitCommon ();
	}
	
	public void StartMove ()
	{
		bPause = false;
	}

	void Update ()
	{
		if (
			(Main.main == null) ||
			(Main.main.gameState != Main.STATE.Fight) ||
			(bPause)
			) {
			return;
		}
		if (bAttacked == false && memberType != MEMBER_TYPE.Member) {
			UpdatePerFrame ();
		}
		SpecialAction ();
	}
	
	private void SpecialAction ()
	{
		// Hides the insect beyond 200 on x or 150 on z without stopping its movement.
		if (Mathf.Abs(transform.position.x) > 200 ||
            Mathf.Abs(transform.position.z) > 150)
        {
			renderer.enabled = false;
		} else {
			renderer.enabled = true;
		}
	}

	public void BeAttacking()
	{
		if (bAttacked) {
			return;
		}
		// A miss flashes the insect 15% larger for 0.1 s; Reset then restores the scale and picks
		// the diffuse material if the insect was hit in the meantime.
		iTween.ScaleTo (
			gameObject,
			iTween.Hash (
			"scale", new Vector3 (scale * 1.15f, 1, scale * 1.15f),
			"time", 0.1f,
			"easetype", iTween.EaseType.linear,
			"oncomplete", "Reset"
			)
		);
		if (Main.main.texturesManager != null) {
			renderer.material = Main.main.texturesManager.emmisiveMaterial;
		}
		changeTextures ();
	}

	void Reset ()
	{
		transform.localScale = new Vector3 (scale, 1, scale);
		if (Main.main.texturesManager != null) {
			renderer.material = bAttacked ? Main.main.texturesManager.diffuseMaterial : Main.main.texturesManager.normalMaterial;
		}
		changeTextures ();
	}

	public void Attacked (int nRate)
	{				
		if (bAttacked) {
			return;
		}
		bAttacked = true;
		rate = nRate;
		if (isSpecial) {
			bOneLife = true;
		}
		// When CheckParentDie approves, the parent group is told to Die, and the insect is then
		// detached from it.
		if (transform.parent && Main.main.gameUtils.CheckParentDie (transform.parent, 1)) {
			transform.parent.SendMessage ("Die");
		}				
		transform.parent = null;
		// Insects flagged not to make coins die at once with no sound or bubble, and Die then
		// skips its follow-ups.
		if (bDonotMakeCoins) {						
			Die ();
		} else {
			if (Main.main.soundManager != null) {
				Main.main.soundManager.PlayAttackSounds (award);
			}
			AddPaoPao ();
		}
	}

	void AddPaoPao ()
	{
		if (Main.main.texturesManager != null) {
			transform.renderer.material = Main.main.texturesManager.diffuseMaterial;
		}		
		changeTextures ();
		GameObject paoPao = Main.main.objectsStacks.PopStack (ObjectsStacks.STACKTYPE.paopao);
		paoPao.transform.position = transform.position + Vector3.up;
		paoPao.transform.localScale = new Vector3 (1.5f * scale, 1, 1.5f * scale);
		paoPao.GetComponent<PaoPao> ().Init ();
		// The fade runs from 0.5 s to 1 s, so Die at 1 s pools a fully faded insect. Special
		// insects get no coins here but may start a small game in Die.
		iTween.FadeTo (gameObject, iTween.Hash ("alpha", 0, "time", 0.5f, "delay", 0.5f));
		Invoke ("Die", 1f);
		if (isSpecial == false) {
			Invoke ("MakeCoins", 0.5f);
		}
	}

	void MakeCoins ()
	{
		// Type 8 gets no coins here; Die handles it through GoldBoxBugDie.
		if (type != 8) {
			Main.main.gameUtils.MakeCoins (transform.position, award, rate, 0);
		}
	}

	void Die ()
	{
		iTween.Stop (gameObject, true);
		CancelInvoke ("changeTextures");
		// The normal material is restored before PushStack, so a reused instance does not keep the
		// hit look.
		if (Main.main.texturesManager != null) {
			renderer.material = Main.main.texturesManager.normalMaterial;
		}
		changeTextures ();
		if (transform.Find ("leaderLight(Clone)")) {
			Destroy (transform.Find ("leaderLight(Clone)").gameObject);
		}			
		PushStack ();
		if (bDonotMakeCoins == false) {			
			CheckHelp ();
			SpawnCloneInsect ();
			if (isSpecial) {
				CheckSmallGames ();
			}
			if (type == 8) {
				GoldBoxBugDie ();
			}
			GameObject taskShow = GameObject.Find ("taskShow(Clone)");
			if (taskShow != null) {
				taskShow.GetComponent<TaskShow> ().CheckUpdateNums (type, profession);
			}
		}
		if (isSpecial) {
			GameObject.Find ("smallGamesManager").SendMessage ("ResetSmallGames");
		}
	}

	void GoldBoxBugDie ()
	{
		// Scale 32 sets a double launch. Scale 24 spawns the small prefab and calls
		// FreezeInsects(true). Any other scale spawns the big prefab with false.
		if (scale == 32) {
			Main.main.spiders [0].GetComponent<Spider> ().SetDoubleLauch ();
			Instantiate (Resources.Load ("Prefabs/boxBugDouble"));
			return;
		}
		string str = scale == 24 ? "Small" : "Big";
		Instantiate (Resources.Load ("Prefabs/boxBug" + str));
		Main.main.insectsManager.FreezeInsects (scale == 24);
	}

	void SpawnCloneInsect ()
	{
		// NewSingle and Climb insects are replaced by a fresh one unless bOneLife is set, which
		// Attacked does for special insects.
		if (bOneLife == false) {
			if (memberType == MEMBER_TYPE.NewSingle) {
				Main.main.insectsManager.InitInsect (type, profession, scale, speedBackup, false);
			} else if (memberType == MEMBER_TYPE.Climb) {
				Main.main.insectsManager.InitClimbeInsect (type, profession, locusNO, scale, false);
			}
		}
	}

	void CheckHelp ()
	{
		// Counts a kill toward help states 1 and 2, or toward state 4 when the type is 3, but only
		// while helpStateCount is 0 and bDeadTime is false.
		if ((Main.main.helpState == 1 || Main.main.helpState == 2 || (Main.main.helpState == 4 && type == 3)) &&
		    Main.main.helpStateCount == 0 && GameObject.Find ("help(Clone)").GetComponent<HelpManager> ().bDeadTime == false) {
			if (Main.main.helpState == 1 || Main.main.helpState == 2) {
				Instantiate (Resources.Load ("Prefabs/helpShowGettingP"));
			}							
			GameObject.Find ("help(Clone)").SendMessage("CompleteOne");
		}
	}

	void CheckSmallGames ()
	{
		if (Main.main.gameState != Main.STATE.SmallGame) {
			if (Random.value < 0.5f) {
				GameObject.Find ("smallGamesManager").GetComponent<SmallGamesManager> ().GoSmallGames (rate, type, profession);
			} else {
				// Otherwise the gold box tip gets award times rate clamped to 60 through 10000;
				// award 20 at rate 2 gives 40, which is raised to 60.
				Main.main.createGoldBoxTip (Mathf.Clamp (award * rate, 60, 10000));
			}			
		}
	}
}
