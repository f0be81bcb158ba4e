/*
 * Drives one pooled projectile. Init sets its type, its speed and a bet value taken from the first
 * spider's current weapon cost. Update moves it forward each frame, and Anim cycles its texture
 * every 0.2 s. Leaving the field ends the weapon, except a missile, which bounces off the edges.
 * On hitting an insect it spawns a net, or bets the value and spawns an explosion, and Die then
 * returns it to the weaponBase pool, so each reuse needs Init again.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	
	private int type;  //0=net, 1=bomb, 2=missile, 3=lockMissile
	private int texNO;
	private int fromSeatNO;
	private int valueNum;
	private float speed;
	private int collisionTimes;  //missile can collision only time
	private bool bDie;
	private bool bCanAttack;
	
	public Transform target; 
	
	//init for net and bomb
	private void InitCommon()
	{
		bDie = false;
		bCanAttack = false;
		collisionTimes = 2;
		// Bombs carry a fifth of the cost before valueScale is applied; cost 50 with scale 2 gives
		// 10 × 2 = 20, and integer division drops any remainder.
		valueNum = Main.main.spiders[0].GetComponent<Spider>().curWeaponCost;
		if(type == 1)
			valueNum /= 5;
		InvokeRepeating("Anim", 0.0f, 0.2f);
	}
	
	//net, bomb init
	public void Init(int nType, float fSpeed, int valueScale, int nFromSeatNO)
	{		
		type = nType;		
		speed = fSpeed;
		
		InitCommon();
		
		valueNum *= valueScale;
		fromSeatNO = nFromSeatNO;
	}
	
	void Update() {
		if(Main.main == null)
			return;
		
		Move();
	}
	
	private void Move()
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
		if(Mathf.Abs(transform.position.x) > Main.XMAX || Mathf.Abs(transform.position.z) > Main.ZMAX)
		{
			transform.position = new Vector3(Mathf.Clamp(transform.position.x, -Main.XMAX, Main.XMAX),
			                                 transform.position.y, 
			                                 Mathf.Clamp(transform.position.z, -Main.ZMAX, Main.ZMAX));
			
			// Post-decrement allows two bounces: 2 and 1 pass, 0 fails, and the third edge hit
			// calls Die.
			if(type == 2 && collisionTimes-- > 0) //missile, bounce
			{
				// After clamping, an axis sits exactly on its limit only if it crossed it, so only
				// that direction component is flipped and y is zeroed.
				bool bX = Mathf.Abs(transform.position.x) == Main.XMAX;
				bool bZ = Mathf.Abs(transform.position.z) == Main.ZMAX;
				
				transform.forward = new Vector3(transform.forward.x*(bX ? -1 : 1), 0.0f,
				                                transform.forward.z*(bZ ? -1 : 1));
			}
			else //other weapon die
				Die();
		}
		
		//can attack after the seat's 
		if(!bCanAttack)
		{
			Vector3 relative = transform.position - Main.main.spiders[fromSeatNO].position;
			// Arms once the weapon is more than 16 units horizontally from spiders[fromSeatNO];
			// the distance is compared squared.
			if(Vector3.SqrMagnitude(new Vector3(relative.x, 0.0f, relative.z)) > 16*16)
			{
				bCanAttack = true;
			}
		}
	}
	private void Anim()
	{
		if(Main.main == null)
			return;

		if(Main.main.texturesManager != null)
		{
			renderer.material.mainTexture = Main.main.texturesManager.weaponsTexs[type, texNO];
		}
		
		texNO++;
		if(texNO >= Main.WEAPONS_TEXS_NUM)
			texNO = 0;
	}
	
	private void OnTriggerEnter(Collider cCollision)
	{
		bool bTriger = type != 3 || target == cCollision.transform;  //the no-object lockMissile can't caught a collider
		if(!bDie && bTriger && cCollision.gameObject.tag == "Insect")
		{
			InsectBase insect = cCollision.GetComponent<InsectBase>();
			
			// Returns without Die, so the weapon keeps flying past insects that are already hit or
			// locked.
			if(insect.bAttacked || insect.bLined) //the insect already attacked or be locked
				return;
			
			// lockMissile skips the arming distance.
			if(!bCanAttack && type != 3)  //if don't arrive the safe region, bullet don't attack
				return;
			
			if(type == 0)
			{
				GameObject obj = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.net);
				obj.GetComponent<Net>().Init(valueNum, transform.position, false);
				
				obj = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.sparkleStars);
				obj.GetComponent<ParticleAutoDie>().Init(1.0f, transform.position, ObjectsStacks.STACKTYPE.sparkleStars);
			}
			else
			{
				Main.main.goldManager.Bet(valueNum, insect, true);
				Bomb(cCollision.transform.position);
			}
			Die();
		}
	}
	
	private void Bomb(Vector3 pos)
	{
		GameObject bomb = Main.main.objectsStacks.PopStack(ObjectsStacks.STACKTYPE.explosion);
		// The explosion uses the insect's x and z at a fixed height of -4.
		bomb.transform.position = new Vector3(pos.x, -4.0f, pos.z);
		bomb.GetComponent<Explosion>().Init();
	}
	
	private void Die()
	{
		// bDie blocks further triggers while the object sits in the pool.
		bDie = true;
		target = null;
		CancelInvoke("Anim");
		Main.main.objectsStacks.PushStack(ObjectsStacks.STACKTYPE.weaponBase, gameObject);
	}
	
}
