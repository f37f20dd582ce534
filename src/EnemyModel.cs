/*
 * Holds one enemy's table-driven configuration and runtime state on a Unity GameObject, and runs
 * its life from setup through death to being parked off-screen. Awake caches child components,
 * attaches a muzzle-flash prefab and a hidden RPG gun to the right hand, makes the ragdoll
 * kinematic and registers the hit-effect listener. CreateEnemy then calls SetData, which pulls
 * stats, AI tuning, defense multipliers, weapon, bullet and drop data from table singletons keyed
 * by the enemy ID, and after that builds the behavior tree, hand attack, alert effect and weapon
 * in that order. Death goes through Dead or SelfDead into BasicDead, and Dead then applies ragdoll
 * impulses and sends the kill rewards. Most results leave the class as vp_TargetEvent or
 * vp_GlobalEvent messages rather than as direct calls.
 */
using UnityEngine;
using BehaviorDesigner;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using BehaviorDesigner.Runtime;
using DG.Tweening;
using BehaviorDesigner.Runtime.Tasks;

public class EnemyModel : MonoBehaviour
{
	/// <summary>
	/// 出生点
	/// </summary>
	public int spawn_pos;
	/// <summary>
	/// 攻击点
	/// </summary>
	public string[] attack_pos;
	
	/// <summary>
	/// 怪物ID
	/// </summary>
	public string 	ID;												
	/// <summary>
	/// Key for every enemy-table lookup in this class; SetData stores it before InitEnemyData reads
	/// the row.
	/// </summary>
	public string 	enemy_ID;
	public string	enemy_model;
	public int		enemy_type;
	public string 	enemy_name;											
	public string	enemy_LV;
	public float	enemy_HP;
				/// <summary>
				/// Awake and InitEnemyData write this field directly, bypassing the Enemy_CurrentHp
				/// setter, so loading or reloading stats sends no CHANGEENEMYHP event.
				/// </summary>
				float	enemy_CurrentHp;  
                float   enemy_def;
				bool    m_IsEscaped;
				float   enemy_speed;
	public string	wpn_all_ID;
	public float	enemy_atk;											
	public string	enemyAI_ID;
	/// <summary>
	/// This field and the tuning fields after it, down to atk_distance, are copied from the enemyAI
	/// row named by enemyAI_ID in InitEnemyData.
	/// </summary>
	public float	aim_lowerlimit;										
	public float	aim_upperlimit;										
	public float	aim_reload;											
	public float	aim_move;											
	public float	reload_yes;											
	public float	reload_no;											
	public float	shot_lowerlimit;									
	public float	shot_upperlimit;									
	public float	shot_stay;											
	public float	shot_move;											
	public float	shot_fire;											
	public float	shot_other;											
	public float	gap_lowerlimit;										
	public float	gap_upperlimit;										
	public float	aim_crouch;											
	public float	shot_crouch;										
	public float	aim_delay_lowerlimit;								
	public float	aim_delay_upperlimit;								
	public float	idle_lowerlimit;									
	public float	idle_upperlimit;									
	public float	move_idle;											
	public float	aim_idle;											
	public float	hurt_dodge;											
	public float	atk_distance;	

				/// <summary>
				/// Per-part defense caches behind the Enemy_def_* getters; InitEnemyData sets all
				/// three to 0 so they are computed again from the new enemy_def.
				/// </summary>
				float	enemy_def_head;
				float   enemy_def_body;
				float   enemy_def_limbs;

	public float	Enemy_def_head{
		get{ 
			// The product is cached the first time it is read, and SetData clears it. It only counts
			// as unset while it is 0 or less, so a product that comes out at 0 or below is worked
			// out again on every read.
			if(enemy_def_head <= 0)
			{
				enemy_def_head =  enemy_def * def_head;
			}
			return enemy_def_head; }
	}
				
	public float   Enemy_def_body
	{
		get{ 
			// Same lazy cache as Enemy_def_head: enemy_def is multiplied by def_body once per load.
			if(enemy_def_body <= 0)
			{
				enemy_def_body =  enemy_def * def_body;
			}
			return enemy_def_body; }
	}
				
	public float   Enemy_def_limbs
	{
		get{ 
			// Example: enemy_def 10 and def_limbs 0.5 give 5 on the first read, and later reads
			// return the cached 5.
			if(enemy_def_limbs <= 0)
			{
				enemy_def_limbs =  enemy_def * def_limbs;
			}
			return enemy_def_limbs; }
	}

	public  float Enemy_CurrentHp {
		get {
			return enemy_CurrentHp;
		}
		set {
			// The event is sent when the value changes, and also whenever the new or the old value
			// is 0. So setting 0 on an enemy already at 0 still notifies listeners, while setting
			// 50 over 50 does not. The field is assigned only after the send, so a receiver that
			// reads Enemy_CurrentHp during the event sees the old value.
			if (value != enemy_CurrentHp || value == 0 || enemy_CurrentHp == 0) {
				vp_TargetEvent<float>.Send (this.gameObject, EventName.CHANGEENEMYHP, value, vp_TargetEventOptions.DontRequireReceiver);
			}
			enemy_CurrentHp = value;
		}
	}

	public  float Enemy_speed {
		get {
			return enemy_speed;
		}
		set {
			enemy_speed = value;
		}
	}




	/// <summary>
	/// Body-part multipliers read from defense row "1" in InitEnemyData, so every enemy type uses
	/// the same three values.
	/// </summary>
	float def_head ;
	float def_body ;
	float def_limbs;

	/// <summary>
	/// 弹药数据
	/// </summary>
	WeaponData	m_weaponData;
	public WeaponData WeaponData{
		set{ m_weaponData = value;}
		get{ return m_weaponData;}
	}
	/// <summary>
	/// 子弹强度系数
	/// </summary>
	float item_power;
	public float Item_power{
		set{ item_power = value;}
		get{ return item_power;}
	}									
	/// <summary>
	/// 掉落ID
	/// </summary>
	string	drop_ID;
	public string Drop_ID{
		set{ drop_ID = value;}
		get{ return drop_ID;}
	}										
	
	/// <summary>
	/// 死亡时掉落
	/// </summary>
	DropItem m_eDropItem;
	public DropItem EDropItem {
		get {
			return m_eDropItem;
		}
		set {
			m_eDropItem = value;
		}
	}

	DropItem m_eDropLuckyBag;
	public DropItem EDropLuckyBag {
		get {
			return m_eDropLuckyBag;
		}
		set {
			m_eDropLuckyBag = value;
		}
	}

	
	/// <summary>
	/// 击中身体的效果
	/// </summary>
	ItemUseData m_itemData;
	public ItemUseData ItemData {
		get {
			return m_itemData;
		}
		set {
			m_itemData = value;
		}
	}
	
	bool	m_loaded;
	
	/// <summary>
	/// 是否激活了
	/// </summary>
	public bool Loaded {
		get {
			return m_loaded;
		}
		set {
			m_loaded = value;
		}
	}

	/// <summary>
	/// "-1" marks this guide string as unset.
	/// </summary>
	string m_arrived = "-1";
	public string Arrived {
		get {
			return m_arrived;
		}
		set {
			m_arrived = value;
		}
	}

	/// <summary>
	/// When not "-1", DelaySendDeadGuide parses this with int.Parse and sends it as GUIDE_START, so
	/// it must hold an integer.
	/// </summary>
	string m_killed = "-1";
	public string Killed {
		get {
			return m_killed;
		}
		set {
			m_killed = value;
		}
	}

	/// <summary>
	/// Any value other than -1 makes DelaySendDeadGuide call GuideManager.skipNext after death.
	/// </summary>
	int m_guideKilled = -1;
	public int guideKilled {
		get {
			return m_guideKilled;
		}
		set {
			m_guideKilled = value;
		}
	}

	string m_guidfire = "-1";
	public string GuidFire {
		get {
			return m_guidfire;
		}
		set {
			m_guidfire = value;
		}
	}

	int m_guidBlood1 = 0;
	public int GuidBlood1 {
		get {
			return m_guidBlood1;
		}
		set {
			m_guidBlood1 = value;
		}
	}

	int m_guidBlood1_guide = -1;
	public int GuidBlood1Guide {
		get {
			return m_guidBlood1_guide;
		}
		set {
			m_guidBlood1_guide = value;
		}
	}

	int m_wave = 0;
	public int  Wave
	{
		get{ return m_wave;}
		set{ m_wave = value;}
	}
	
	Animator m_animator;
	public Animator Animator { 
		get {
			return m_animator;
		}
		set {
			m_animator = value;
		}
	}

	protected AudioSource m_Audio;

	public AudioSource Audio {
		get {
			return m_Audio;
		}
	}
	
	/// <summary>
	/// Kept kinematic while the enemy is alive, released by BasicDead so the body falls as a
	/// ragdoll, and made kinematic again by Disappear.
	/// </summary>
	Rigidbody[] m_rigidbodies;
	
	Vector3 m_nextTarget;
	public Vector3 NextTarget {
		get {
			return m_nextTarget;
		}
		set {
			m_nextTarget = value;
		}
	}
	HitPoint m_hitPoint;
	public HitPoint HitPoint{
		get{ return m_hitPoint;}
	}

	BodyPoint[] m_bodyPoint;
	public BodyPoint[] BodyPoint {
		get {
			return m_bodyPoint;
		}
		set {
			m_bodyPoint = value;
		}
	}

	/// <summary>
	/// Filled in Awake by the same child query as m_bodyPoint; Dead loops over this array to push
	/// each part's rigidbody.
	/// </summary>
	public BodyPoint[] m_bodys;

	Shooter m_shooter;
	public Shooter Shooter{
		get{ return m_shooter;}
		set{ m_shooter = value;}
	}
	
	
	BehaviorTree m_behaviorTree;
	public BehaviorTree BehaviorTree {
		get {
			return m_behaviorTree;
		}
		set {
			m_behaviorTree = value;
		}
	}
	
	NavMeshAgent m_navMeshAgent;
	public NavMeshAgent NavMeshAgent {
		get {
			return m_navMeshAgent;
		}
		set {
			m_navMeshAgent = value;
		}
	}
	RightHand m_rhand;
	public RightHand Rhand{
		get{ return m_rhand;}
		set{ m_rhand = value;}
	}
	GameObject m_firealert;
	
	DropItem m_killItem;
	DropItem m_headItem;
	void Awake()
	{
		// Passing true includes colliders on inactive children. Each collider on the Enemy layer
		// is mapped to this root object in ColliderCache.
		var colliders = GetComponentsInChildren<Collider>(true) ;
		foreach(var collider in colliders)
		{
			if(collider.gameObject.layer==Layers.Enemy)
			{
				ColliderCache.Instance.Add(collider.gameObject, this.gameObject);
			}
		}
		m_Audio = GetComponent<AudioSource>();
		m_hitPoint = GetComponentInChildren<HitPoint>();		
		m_bodyPoint = GetComponentsInChildren<BodyPoint>();
		
		m_animator = GetComponentInChildren<Animator>();
		// The animator stays off until something else enables it; Stop turns it off again.
		m_animator.enabled = false;
		m_rhand = GetComponentInChildren<RightHand>();
		// The muzzle flash, laser owner, shooter and RPG gun are set up only when a RightHand
		// child exists, so those fields stay null on models without one.
		if(m_rhand)
		{
			// The effect is parented to the hand and given a fixed local offset, rotation and
			// scale, so it follows the hand's animation.
			var gunFire = Instantiate(Resources.Load ("effect/ef_gunfire"),m_rhand.transform.position,m_rhand.transform.rotation) as GameObject;
			gunFire.transform.SetParent(m_rhand.transform);
			gunFire.transform.localPosition = new Vector3(0,-0.679f,0.09f);
			gunFire.transform.localRotation = Quaternion.Euler(new Vector3(90,0,0));
			gunFire.transform.localScale = Vector3.one;
			m_laserOwner = gunFire.GetComponentInChildren<LaserOwer>();
			m_MuzzleFlashOwer = gunFire.GetComponentInChildren<MuzzleFlashOwer>();
			m_shooter = GetComponentInChildren<Shooter>();
			var rpggun = Instantiate(Resources.Load ("items/RPG_Gun"),m_rhand.transform.position,m_rhand.transform.rotation) as GameObject;
			rpggun.transform.SetParent(m_rhand.transform);
			// The RPG gun starts hidden; CreateWeapon shows it for RPG and COWBOY types.
			rpggun.SetActive(false);
			m_rpgGun = rpggun.GetComponent<RPGGun>();
			
		}
		m_navMeshAgent = GetComponent<NavMeshAgent>();
		m_behaviorTree = GetComponent<BehaviorTree>();
		m_bodys = GetComponentsInChildren<BodyPoint>();
		gameObject.layer = Layers.Enemy;
		// Placeholder health until SetData loads the real values from the table.
		enemy_HP = 100;
		enemy_CurrentHp = 100;
		
		m_rigidbodies = GetComponentsInChildren<Rigidbody>();
		// Making the rigidbodies kinematic keeps physics from fighting the animation while the
		// enemy is alive.
		for (int i = 0; i < m_rigidbodies.Length; i++) {
			m_rigidbodies[i].isKinematic = true;
		}
		// Fixed reward drops, one with item 5001 and one with 5002; PlayerKilledHand picks one of
		// them according to the kill type.
		m_killItem = new DropItem();
		m_killItem.itemId = 5001;
		m_killItem.itemCount = 1;
		m_headItem = new DropItem();
		m_headItem.itemId = 5002;
		m_headItem.itemCount = 1;
		
		// Paired with the Unregister in OnDestroy so the event system drops the HitEffect handler
		// when this object goes away.
		vp_TargetEvent<Transform>.Register(gameObject, EventName.ENEMY_HIT_EFFECT, HitEffect);
	}	
	GameObject m_shrapnelGunObject;
	/// <summary>
	/// Creates the shrapnel gun object only on the first call. Each call reparents it to the hand,
	/// hides it and calls Init again, so m_rhand must exist.
	/// </summary>
	public void initShrapnelGun()
	{
		if(m_shrapnelGunObject==null)
		{
			m_shrapnelGunObject = new GameObject();
			m_shrapnelGunObject.AddComponent<ShrapnelGun>();
		}
		m_shrapnelGunObject.transform.SetParent(m_rhand.transform);
		m_shrapnelGunObject.SetActive(false);
		m_shrapnelGun = m_shrapnelGunObject.GetComponent<ShrapnelGun>();
		m_shrapnelGun.Init();
	}
	void OnDestroy()
	{
		vp_TargetEvent<Transform>.Unregister(gameObject , EventName.ENEMY_HIT_EFFECT, HitEffect);
	}
	LaserOwer m_laserOwner;
	public LaserOwer LaserOwner {
		get {
			return m_laserOwner;
		}
	}
	MuzzleFlashOwer m_MuzzleFlashOwer;
	public MuzzleFlashOwer MuzzleFlashOwer {
		get {
			return m_MuzzleFlashOwer;
		}
	}
	/// <summary>
	/// rpg专用枪
	/// </summary>
	RPGGun m_rpgGun;
	public RPGGun RpgGun{
		get{
			return m_rpgGun;
		}
		set{
			m_rpgGun = value;
		}
	}
	ShrapnelGun m_shrapnelGun;
	public ShrapnelGun ShrapnelGun
	{
		get{
			return m_shrapnelGun;
		}
		set{
			m_shrapnelGun = value;
		}

	}


	public GameObject m_FireBomb;
	//延时激活
	float m_delayActive;
	public float DelayActive {
		get {
			return m_delayActive;
		}
		set {
			m_delayActive = value;
		}
	}
	Transform m_namePlate;
	void Start()
	{
		// The plate is created once per instance. SetData re-sends ENEMY_NAME_CREATE on later
		// loads, but if SetData runs before Start the plate is still null, and this send covers
		// the first load.
		GameObject plate = Instantiate (Resources.Load ("actor/common/EnemyPlate"), gameObject.transform.position, gameObject.transform.rotation) as GameObject;
		m_namePlate = plate.transform;
		m_namePlate.SetParent (this.transform);
		vp_TargetEvent<EnemyModel>.Send (m_namePlate, EventName.ENEMY_NAME_CREATE, this, vp_TargetEventOptions.DontRequireReceiver);
	}
	public void EscapeSucess()
	{
		// The m_IsEscaped flag limits GAMEFAIL_MODE to one send per instance, and SetData does not
		// reset it.
		if (!m_IsEscaped) 
		{
			vp_GlobalEvent<EnemyModel>.Send(EventName.GAMEFAIL_MODE,this);
			m_IsEscaped = true;
		}
	}
	public void CreateEnemy(string enemy_ID)
	{
		// SetData must run first because the later steps read enemy_type, WeaponData and
		// m_laserOwner. CreateAlert also needs BodyPoint[0] from Awake.
		SetData(enemy_ID);
		SetEnemyBehavior();
		CreateHandAttack();
		CreateAlert();
		CreateWeapon();
		
		gameObject.AddComponent<HitHand>();

	}
	/// <summary>
	/// Members match the integer enemy_type values read from the enemy table; ESCAPCOMMON is 91,
	/// outside the running sequence.
	/// </summary>
	public enum E_ENEMY_TYPE
	{
		NORMAL 		= 1,
		CURE		= 2,
		SNIPE		= 3,
		GRENADE		= 4,
		MACHI		= 5,
		RPG			= 6,
		BUST		= 7,
		PEOPLE		= 8,
		ESCAPEENMEY	= 9,
		ESCAPCOMMON	= 91,
		FLEEPEOPLE	= 10,
		SURRENDERPEOPLE = 11,
		KIDNAP		= 12,
		KINGSHIELD	= 13,
		COWBOY		= 14,
		BOSSSHOOTER	= 15,
		UAV			= 16,
		CANNON		= 17,
		ZOMBIE_NM1	= 18, //	普通1
		ZOMBIE_NF1	= 19, //	普通女1
		ZOMBIE_BOMB	= 20, //	自爆僵尸 
		ZOMBIE_SHEILD = 21, //	盾牌僵尸，暂用盾牌1
		ZOMBIE_BOSS1 = 22, //BOSS僵尸，暂用盾牌1
		ZOMBIE_THROW = 23,//火焰投掷兵
		
		
	}
	/// <summary>
	/// 怪物有效果
	/// </summary>
	void ActiveEffect(bool active)
	{	
		// Passing false returns only active effect objects, so a call with false hides the effects
		// that are currently showing.
		var effects = transform.GetComponentsInChildren<InviccibleEffect>(false);
		foreach(var effect in effects)
		{
			effect.gameObject.SetActive(active);
		}
	}
	public enum E_ENEMY_STATE
	{
		Normal,
		Invincible,
	}
	/// <summary>
	/// 怪物状态
	/// </summary>
	E_ENEMY_STATE m_enemyState;
	public E_ENEMY_STATE State {
		get {
			return m_enemyState;
		}
		set {
			m_enemyState = value;
		}
	}

	/// <summary>
	/// 设置数据
	/// </summary>
	/// <param name="enemy_ID">Enemy_I.</param>
	public void SetData (string enemy_ID)
	{
		// Every load resets the state to Normal and hides any shown effects before the new row is
		// read.
		State = E_ENEMY_STATE.Normal;
		this.enemy_ID = enemy_ID;
		ActiveEffect(false);
		// InitEnemyData has to come before the enemy_type checks below, because it is what sets
		// enemy_type.
		InitEnemyData ();
		if(enemy_type == (int)E_ENEMY_TYPE.COWBOY)
		{
			SetCowBoyWeaponPos();
		}
		SetDropItem ();
		SetDropLuckyBag ();
		switch(enemy_type)
		{
		// A UAV keeps its NavMeshAgent untouched and gets an explosion effect under the hit point.
		// The effect is created once and reused on later loads, and BasicDead shows it on death.
		case (int)E_ENEMY_TYPE.UAV:
			if(m_ef_explosion==null)
			{
				m_ef_explosion = Instantiate (Resources.Load ("effect/ef_m009_uav_idle"),Vector3.zero,Quaternion.identity) as GameObject;
			}
			m_ef_explosion.SetActive(false);
			m_ef_explosion.transform.SetParent(m_hitPoint.transform);
			m_ef_explosion.transform.localPosition = Vector3.zero;
			m_ef_explosion.transform.localScale = Vector3.one;
			break;
		default:
			// Every type except UAV starts with its NavMeshAgent disabled.
			m_navMeshAgent.enabled = false;
			break;
		}
		if(m_namePlate)
		{
			m_namePlate.gameObject.SetActive(true);
			vp_TargetEvent<EnemyModel>.Send (m_namePlate, EventName.ENEMY_NAME_CREATE, this, vp_TargetEventOptions.DontRequireReceiver);
		}
		if(m_shooter)
		{
			m_shooter.ShowEffect (1);
		}
		// RESURGENCE is sent on each SetData, so listeners are told that this object has been
		// loaded again.
		vp_TargetEvent.Send (this.gameObject, EventName.RESURGENCE, vp_TargetEventOptions.DontRequireReceiver);
		
	}
	void SetCowBoyWeaponPos()
	{
		// Moves and tilts the parent of the laser owner, which carries the muzzle effect and laser
		// with it, to a fixed pose used only by COWBOY.
		Transform parent = m_laserOwner.transform.parent;
		parent.localPosition = new Vector3(0,-1.11f,0.81f);
		parent.localRotation = Quaternion.Euler(new Vector3(47.2f,0,0));
	}

	/// <summary>
	/// 初始化Enemy数据
	/// </summary>
	void InitEnemyData ()
	{

		// Each field is read separately from the enemy table by enemy_ID; the AI row is then found
		// through enemyAI_ID from the same row.
		enemy_model = enemy.Instance ().getById (enemy_ID, "enemy_model");
		enemy_type = enemy.Instance ().getIntById (enemy_ID, "enemy_type");
		enemy_name = enemy.Instance ().getById (enemy_ID, "enemy_name");
		enemy_LV = enemy.Instance ().getById (enemy_ID, "enemy_LV");
		enemy_HP = enemy.Instance().getFloatById(enemy_ID,"enemy_HP");
		enemy_def = enemy.Instance ().getFloatById(enemy_ID, "enemy_def");
		// Clearing the caches makes the Enemy_def_* getters use the newly loaded enemy_def.
		enemy_def_head = enemy_def_body = enemy_def_limbs = 0;
		enemy_CurrentHp = enemy_HP;												
		enemy_speed = enemy.Instance().getFloatById(enemy_ID,"enemy_speed");
		enemy_atk = enemy.Instance().getFloatById(enemy_ID,"enemy_atk");		
		enemyAI_ID = enemy.Instance ().getById (enemy_ID, "enemyAI_ID");																
																					
		aim_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID,"aim_lowerlimit");
		aim_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID,"aim_upperlimit");
		aim_reload = enemyAI.Instance().getFloatById(enemyAI_ID,"aim_reload");
		aim_move = enemyAI.Instance().getFloatById(enemyAI_ID,"aim_move");
		reload_yes = enemyAI.Instance().getFloatById(enemyAI_ID,"reload_yes");
		reload_no = enemyAI.Instance().getFloatById(enemyAI_ID,"reload_no");
		shot_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID,"shot_lowerlimit");
		shot_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID,"shot_upperlimit");
		shot_stay = enemyAI.Instance().getFloatById(enemyAI_ID,"shot_stay");
		shot_move = enemyAI.Instance().getFloatById(enemyAI_ID,"shot_move");
		shot_fire = enemyAI.Instance().getFloatById(enemyAI_ID,"shot_fire");
		shot_other = enemyAI.Instance().getFloatById(enemyAI_ID,"shot_other");
		gap_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID,"gap_lowerlimit");
		gap_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID,"gap_upperlimit");
		aim_crouch = enemyAI.Instance().getFloatById(enemyAI_ID,"aim_crouch");
		shot_crouch = enemyAI.Instance().getFloatById(enemyAI_ID,"shot_crouch");
		aim_delay_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID,"aim_delay_lowerlimit");
		aim_delay_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID,"aim_delay_upperlimit");
		idle_lowerlimit = enemyAI.Instance().getFloatById(enemyAI_ID,"idle_lowerlimit");
		idle_upperlimit = enemyAI.Instance().getFloatById(enemyAI_ID,"idle_upperlimit");
		move_idle = enemyAI.Instance().getFloatById(enemyAI_ID,"move_idle");
		aim_idle = enemyAI.Instance().getFloatById(enemyAI_ID,"aim_idle");
		hurt_dodge = enemyAI.Instance().getFloatById(enemyAI_ID,"hurt_dodge");
		atk_distance = enemyAI.Instance().getFloatById(enemyAI_ID,"atk_distance");

		def_head = defense.Instance().getFloatById("1", "def_head");
		def_body = defense.Instance().getFloatById("1", "def_body");
		def_limbs = defense.Instance().getFloatById("1", "def_limbs");

		//怪物身上武器数据
		wpn_all_ID = enemy.Instance().getById(enemy_ID, "wpn_all_ID");
		m_weaponData = new WeaponData();
		// A new WeaponData is built on every load, so values from an earlier enemy do not carry
		// over.
		m_weaponData.LoadDataById(wpn_all_ID);
		//怪物身上武器子弹效果数据
		string item_ID = enemy.Instance().getById(enemy_ID, "item_ID");
		item_power = enemy.Instance().getFloatById(enemy_ID, "item_power");
		m_itemData = new ItemUseData();
		m_itemData.LoadDataById(item_ID);
		// Scales the bullet damage range by item_power. Example: lower 10, upper 20 and power 1.5
		// become 15 and 30. A fresh ItemUseData is loaded first, so repeated loads do not compound
		// the scaling.
		m_itemData.Item_damage_lower = m_itemData.Item_damage_lower * item_power;
		m_itemData.Item_damage_upper = m_itemData.Item_damage_upper * item_power;
	}
	void SetEnemyBehavior()
	{
		// The behavior tree asset is shared from a cache keyed by enemy_type.
		GetComponent<BehaviorTree>().ExternalBehavior = NS_AI.AIBehaviorTreeCache.Instance.Get(enemy_type);
	}
	void  CreateHandAttack()
	{
		// The check keeps repeated CreateEnemy calls from stacking HandAttack components.
		if(!gameObject.GetComponent<HandAttack>())
		{
			gameObject.AddComponent<HandAttack>();
		}
	}
	void CreateWeapon()
	{
		if(m_rhand)
		{
			// A model of "-1" or null means the weapon row has no visible gun to spawn.
			if(WeaponData.wpn_model != "-1" && WeaponData.wpn_model!=null)
			{
				UnityEngine.Object  go = Resources.Load("items/" + WeaponData.wpn_model ) ;
				if(go==null)
				{
					LogSystem.Logger.LogError("Resources Can not find items/" + WeaponData.wpn_model);
				}
				GameObject gun = Instantiate(go) as GameObject;
				
				gun.transform.position = m_rhand.transform.position;
				gun.transform.rotation = m_rhand.transform.rotation;
				gun.transform.parent = m_rhand.transform;
				// UAV and COWBOY keep the spawned table gun hidden; COWBOY shows the RPG gun
				// instead a few lines below.
				if(enemy_type == (int)E_ENEMY_TYPE.UAV || enemy_type == (int)E_ENEMY_TYPE.COWBOY)
				{
					gun.SetActive(false);
				}
			}
			CreateLaser();
			// Runs after CreateLaser so the shooter reads the weapon data after any wpn_type
			// override.
			m_shooter.SetWeaponData(this);
			if(enemy_type == (int)E_ENEMY_TYPE.RPG || enemy_type == (int)E_ENEMY_TYPE.COWBOY)
			{
				m_rpgGun.gameObject.SetActive(true);
			}
		}
	}
	void CreateLaser()
	{
		switch(enemy_type)
		{
		// SNIPE and RPG force wpn_type to 2 before the laser is built from the weapon data.
		case (int)E_ENEMY_TYPE.SNIPE:
		case (int)E_ENEMY_TYPE.RPG:
			this.WeaponData.wpn_type = 2;
			break;
		default:
			break;
		}
		this.WeaponData.CreateLaser(gameObject, m_laserOwner.transform);
		m_laserOwner.SetLaserScope();
	}
	/// <summary>
	/// 设置掉落
	/// </summary>
	void SetDropItem ()
	{
		
		drop_ID = enemy.Instance ().getById (enemy_ID, "drop_ID");
		
		m_eDropItem = new DropItem();
		// A drop_ID of "-1" means no drop: item 9999 with a count of 0.
		if (drop_ID == "-1") {

			m_eDropItem.itemId = 9999;
			m_eDropItem.itemCount = 0;

			return;
		}		
		
		// Adds up the weights of at most 10 slots, stopping at the first slot whose weight reads
		// -1.
		float drop_weightSum = 0f;
		for(int i = 1; i <= 10; i++)
		{
			float drop_weightv = drop.Instance().getFloatById(drop_ID, "drop_weight" + i);
			if(drop_weightv == -1)
				break;
			drop_weightSum += drop_weightv;
		}
		// Weighted pick over the same slots. Example: weights 1 and 3 give a sum of 4; a value of
		// 0.2 falls in [0, 0.25) and picks slot 1, and 0.5 falls in [0.25, 1) and picks slot 2.
		float value = UnityEngine.Random.Range(0f, 1f);
		float temp = 0f;
		for(int i = 1; i <= 10; i++)
		{
			float drop_weightv = drop.Instance().getFloatById(drop_ID, "drop_weight" + i);
			if(drop_weightv == -1)
				break;
			if(value >= (temp / drop_weightSum) && value < ((temp + drop_weightv) / drop_weightSum))
			{
				m_eDropItem.itemId = drop.Instance().getIntById(drop_ID, "drop_ID" + i);
				m_eDropItem.itemCount = drop.Instance().getIntById(drop_ID, "drop_nub" + i);
				// Negative counts from the table are clamped to 0.
				if(m_eDropItem.itemCount <= -1)
				{
					m_eDropItem.itemCount = 0;
				}
				break;
			}
			temp += drop_weightv;
		}
	}
	
	void SetDropLuckyBag()
	{
		m_eDropLuckyBag = new DropItem();
		// The lucky bag always uses slot 1 of drop_bless row "1", whatever the enemy.
		m_eDropLuckyBag.itemId = drop_bless.Instance().getIntById("1", "drop_ID" + 1);

		m_eDropLuckyBag.itemCount = drop_bless.Instance().getIntById("1", "drop_nub" + 1);
	}
	
	
	void CreateAlert()
	{
		// SNIPE, BOSSSHOOTER and UAV get one alert prefab and RPG gets another. The alert is
		// placed at the laser owner, parented to the first body point and hidden until PlayAlert.
		if(enemy_type == (int)E_ENEMY_TYPE.SNIPE || 
		   enemy_type == (int)E_ENEMY_TYPE.BOSSSHOOTER || 
		   enemy_type == (int)E_ENEMY_TYPE.UAV)
		{
			GameObject alert = Instantiate(Resources.Load ("effect/ef_direnyujing_hong"),m_laserOwner.transform.position,m_laserOwner.transform.rotation) as GameObject;
			alert.transform.SetParent(BodyPoint[0].gameObject.transform);
			alert.SetActive(false);
			m_firealert = alert;
		}
		else if(enemy_type == (int)E_ENEMY_TYPE.RPG)
		{
			GameObject alert = Instantiate(Resources.Load ("effect/ef_direnyujing_huang"),m_laserOwner.transform.position,m_laserOwner.transform.rotation) as GameObject;
			alert.transform.SetParent(BodyPoint[0].gameObject.transform);
			alert.SetActive(false);
			m_firealert = alert;
		}
	}
	public void PlayAlert()
	{
		// RPG, UAV and COWBOY broadcast RPGALERT; COWBOY skips the 3D warning sound, which plays
		// on the component's audio property.
		if(enemy_type == (int)E_ENEMY_TYPE.RPG || enemy_type == (int)E_ENEMY_TYPE.UAV|| enemy_type == (int)E_ENEMY_TYPE.COWBOY)
		{
			if(enemy_type != (int)E_ENEMY_TYPE.COWBOY)
			   AudioMusicManager.Play3DEffectByID("fight_rpg_waring", audio);
			vp_GlobalEvent.Send(EventName.RPGALERT);
		}
		// m_firealert exists only for the types CreateAlert handles, so other types only get the
		// broadcast above, or nothing.
		if(m_firealert)
		{
			m_firealert.SetActive(true);
			m_firealert.GetComponent<ParticleSystem>().Play();
		}
	}
	/// <summary>
	/// 获取ai浮点数
	/// </summary>
	/// <returns>The ai flooat value.</returns>
	/// <param name="key">Key.</param>
	public float GetAiFloatValue(string key)
	{
		// Reads the AI table live on each call, using the enemyAI_ID from the last SetData.
		return enemyAI.Instance().getFloatById(enemyAI_ID, key);
	}
	
	/// <summary>
	/// 获取ai文本信息
	/// </summary>
	/// <returns>The ai string value.</returns>
	/// <param name="key">Key.</param>
	public string GetAiStrValue(string key)
	{
		return enemyAI.Instance().getById(enemyAI_ID, key);
	}
	
	/// <summary>
	/// 获取怪物ItemID
	/// </summary>
	/// <returns>The item value.</returns>
	public int GetItemValue()
	{
		return enemy.Instance().getIntById(enemy_ID, "item_ID");
	}
	
    /// <summary>
    /// 获取技能浮点数
    /// </summary>
    /// <returns>The skill flooat value.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="param">Parameter.</param>
    public float GetSkillFloatValue(string id, string param)
    {
        float data = boss_skill.Instance().getFloatById(id, param);
        // The table's -1 for a missing value is turned into 0.
        if (data == -1)
        {
            data = 0f;
        }
        return data;
    }


	
	public void Stop()
	{
		// UAV disables only its animator and Loaded flag. ZOMBIE_BOMB disables only its
		// NavMeshAgent and keeps animating and Loaded. Every other type disables all three.
		switch(enemy_type)
		{
		case (int)E_ENEMY_TYPE.UAV:
			Animator.enabled = false;
			Loaded = false;
			break;
		case (int)E_ENEMY_TYPE.ZOMBIE_BOMB:
			m_navMeshAgent.enabled = false;
			break;
		default:
			m_navMeshAgent.enabled = false;
			m_animator.enabled = false;
			Loaded = false;
			break;
		}
		
	}
	
	public void SelfDead()
	{
		// Sends the global ENEMYDEAD and then runs the shared death steps, without ragdoll
		// impulses or kill rewards.
		vp_GlobalEvent<EnemyModel>.Send(EventName.ENEMYDEAD, this);
		BasicDead();
	}
	public void RemoveSelf()
	{
		// Only schedules Disappear through TimerUtil with a delay of 4; none of the death handling
		// runs.
		TimerUtil.In (4, Disappear);
	}
	public void BasicDead()
	{
		Stop();
		PlayDeadVoice();
		// GUIDE_FINISH is timed at 0.1 and the start guide at 0.15, so the finish message goes out
		// first.
		TimerUtil.In(0.1f, SendGuidEvent);
		TimerUtil.In(0.15f, DelaySendDeadGuide);
		// Releasing the rigidbodies hands the body to physics as a ragdoll.
		foreach(Rigidbody r in m_rigidbodies)
		{
			r.isKinematic = false;				
		}
		
		// Removes this enemy's NextTarget from the behavior-tree global list m_allNextTarget, so
		// the shared list no longer holds it.
		SharedVec3List allNextTarget = GlobalVariables.Instance.GetVariable("m_allNextTarget") as SharedVec3List;
		allNextTarget.Value.Remove(NextTarget);
		// For a UAV the model is hidden, the explosion is detached so it stays where it is in the
		// world and is shown, and DOTween tweens on the transform are paused. This needs
		// m_ef_explosion, which SetData creates for UAV.
		if(enemy_type == (int)E_ENEMY_TYPE.UAV)
		{
			Animator.gameObject.SetActive(false);
			m_ef_explosion.transform.parent = null;
			m_ef_explosion.SetActive(true);
			transform.DOPause();
		}
		TimerUtil.In (4, Disappear);
		// Besides the global events, ENEMYDEAD is also sent as a target event to this object
		// itself.
		vp_TargetEvent<EnemyModel>.Send(this, EventName.ENEMYDEAD, this, vp_TargetEventOptions.DontRequireReceiver);
		BehaviorUtil.DeadHand(this);
	}
	
	public void Dead(int iscrit, DamageInfo damage)
	{
		if(m_namePlate != null)
		{
			m_namePlate.gameObject.SetActive(false);
		}
		ActiveEffect(false);
		// A ZOMBIE_BOMB's death is handed to its behavior tree through m_aiState. It skips
		// BasicDead, the impulses and the rewards here.
		if(enemy_type == (int)E_ENEMY_TYPE.ZOMBIE_BOMB)
		{
			
			BehaviorTree.SetVariableValue("m_aiState", (int)AIState.Dead);
			return;
		}
		BasicDead();
		foreach (BodyPoint bodyPoint in m_bodys) {
			Rigidbody rigidbody = bodyPoint.rigidbody;
			// iscrit 3 throws each part with an explosion force of 1000 from the attacking item's
			// position, with radius 10 and upward modifier 3.
			if(iscrit==3)
			{
				
				rigidbody.AddExplosionForce (1000, damage.AttackItem.transform.position, 10, 3);
			}else if(iscrit<3)
			{
				// The player's current weapon type picks the push multipliers; types not listed
				// keep 1 and 1.
				PlayerData playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
				ObscuredInt weaponType = playerData.WeaponData.wpn_type;
				float forwardRatio = 1f;
				float upwardRatio =  1f;
				switch((int)weaponType)
				{
					case 1://手枪
						forwardRatio = 1f;
						upwardRatio = 1f;
						break;
					case 2://万能
						forwardRatio = 2.5f;
						upwardRatio = 1.5f;
						break;
					case 3://狙击
						forwardRatio = 1.0f;
						upwardRatio = 1.0f;
						break;
					case 4://燃烧弹
						forwardRatio = 1.0f;
						upwardRatio = 1.0f;
						break;
						
				}
				Vector3 dis = Vector3.zero;
				// The push direction runs from the main camera to the hit point.
				Vector3 norm = (damage.Hit.hit_pos - Camera.main.transform.position).normalized;
				if(iscrit == 1)
				{
					// The y component is overwritten after scaling, so the vertical part of norm
					// is discarded. Example: iscrit 2 with weapon type 2 gives norm times 8 times
					// 2.5 horizontally and a y of 4 times 1.5, which is 6.
					dis = norm * 6f * forwardRatio;
					dis.y = 3f * upwardRatio;
				}else if(iscrit == 2)
				{
					dis = norm * 8f * forwardRatio;
					dis.y = 4f * upwardRatio;
				}else
				{
					dis = norm * 5f * forwardRatio;
					dis.y = 2f * upwardRatio;
				}
				rigidbody.AddForce (dis, ForceMode.Impulse);
			}
		}
		
		PlayerKilledHand (iscrit, damage);
	}
	public void Disappear()
	{
		for (int i = 0; i < m_rigidbodies.Length; i++) {
			m_rigidbodies[i].isKinematic = true;
		}
		// The object is parked at (-255, -255, -255) with its animator object hidden and its
		// rigidbodies kinematic again, rather than being destroyed.
		transform.position = Vector3.one * -255;
		Animator.gameObject.SetActive(false);
	}
	private void PlayerKilledHand(int iscrit, DamageInfo damage)
	{
		
		// Only player bullets, partner bullets, player explosions and oil explosions count the
		// kill and send drops; other damage types send nothing here.
		switch( damage.Type)
		{
			case DamageInfo.DamageType.OilExplosion: 
			case DamageInfo.DamageType.PlayerBullet: 
			case DamageInfo.DamageType.PartnerBullet: 
			case DamageInfo.DamageType.PlayerExplosion: 
				int type = 0;
				// && binds tighter than ||, so type is 1 when the hit object has a HitPoint and is
				// on the Enemy layer, or whenever the damage is a PlayerExplosion.
				if(damage.Hit.hit.GetComponent<HitPoint>() !=null && 
				   damage.Hit.hit.gameObject.layer == Layers.Enemy || 
				   damage.Type == DamageInfo.DamageType.PlayerExplosion)
				{
					type = 1;
				}
				vp_GlobalEvent<EnemyModel,int>.Send(EventName.ENEMYDEAD_SHOW, this,type);
				vp_GlobalEvent<EnemyModel>.Send(EventName.ENEMYDEAD, this);
				//怪物死亡统计
				GameStatistics.addKillEnemyCount (1);

				// The table drop chosen in SetDropItem is sent for every counted kill, before the
				// extra reward item.
				vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, m_eDropItem);
				vp_TargetEvent<DropItem>.Send(this.gameObject , EventName.DROPITEM, m_eDropItem, vp_TargetEventOptions.DontRequireReceiver);
				// For iscrit 2 or 3, an oil explosion gives the kill item and other damage gives
				// the head item; any other iscrit gives the kill item.
				if(iscrit == 3 || iscrit == 2)
				{
					
					if(damage.Type == DamageInfo.DamageType.OilExplosion)
					{
						vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, m_killItem);
						vp_TargetEvent<DropItem>.Send(this.gameObject , EventName.DROPITEM, m_killItem, vp_TargetEventOptions.DontRequireReceiver);
					}else
					{
						vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, m_headItem);
						vp_TargetEvent<DropItem>.Send(this.gameObject , EventName.DROPITEM, m_headItem, vp_TargetEventOptions.DontRequireReceiver);
					}
					
				}else {
					vp_GlobalEvent<DropItem>.Send(EventName.DROPITEM, m_killItem);
					vp_TargetEvent<DropItem>.Send(this.gameObject , EventName.DROPITEM, m_killItem, vp_TargetEventOptions.DontRequireReceiver);
				}
			break;
			default:
			break;
		}	
	}
	
	void PlayDeadVoice()
	{
		// No death voice plays while Time.timeScale is below 0.5.
		if(Time.timeScale<0.5f)
		{
			return;
		}
		if (enemy_model.Equals("2")) {
			// The integer overload of Random.Range excludes its upper bound, so num is 1 or 2 and
			// each clip has an even chance.
			int num = UnityEngine.Random.Range(1, 3);
			if (num <= 1) {
				AudioMusicManager.Play3DEffectByID("player_femaledie1", m_Audio);
			} else {
				AudioMusicManager.Play3DEffectByID("player_femaledie2", m_Audio);
			}
		} else if (enemy_type == (int)E_ENEMY_TYPE.KINGSHIELD) {
			AudioMusicManager.Play3DEffectByID("BOSS_dw_die", m_Audio);
		} else {
			int num = UnityEngine.Random.Range(1, 3);
			if (num <= 1) {
				AudioMusicManager.Play3DEffectByID("player_die1", m_Audio);
			} else {
				AudioMusicManager.Play3DEffectByID("player_die2", m_Audio);
			}
		}
	}
	
	void DelaySendDeadGuide() {
		// Killed must parse as an int here, or int.Parse throws inside the timer callback.
		if(!("-1".Equals(Killed)))
		{
			vp_GlobalEvent<int>.Send("GUIDE_START", int.Parse(Killed));
		}
		if(-1 != m_guideKilled)
		{
			GuideManager.Instance().skipNext();
		}
	}
	void SendGuidEvent()
	{
		vp_GlobalEvent<int>.Send("GUIDE_FINISH", 7);
	}
	
	public void Attack()
	{
		// m_shooter is assigned only when Awake found a RightHand child.
		m_shooter.Fire();
	}
	/// <summary>
	/// Determines whether this instance is boss.
	/// </summary>
	/// <returns><c>true</c> if this instance is boss; otherwise, <c>false</c>.</returns>
	public bool IsBoss()
	{
		// These four types count as bosses.
		return enemy_type == (int)E_ENEMY_TYPE.BOSSSHOOTER || 
			enemy_type == (int)E_ENEMY_TYPE.COWBOY || 
				enemy_type == (int)E_ENEMY_TYPE.KINGSHIELD||
				enemy_type == (int)E_ENEMY_TYPE.ZOMBIE_BOSS1;
	}
	GameObject m_ef_explosion;
	
	/// <summary>
	/// Handler for ENEMY_HIT_EFFECT. It spawns a hit effect at the hit transform, with a separate
	/// effect for UAV, parents it there, hands it to DecalManager and then disables the hit
	/// transform's renderer.
	/// </summary>
	public void HitEffect(Transform hit)
	{
		if(enemy_type == (int)E_ENEMY_TYPE.UAV)
		{
			GameObject robotHit = ResoucesLoading.Instance.Instantiate( ResoucesLoading.EF_UAVHURT ,hit.position, hit.rotation );
			robotHit.transform.parent = hit;
			DecalManager.Instance.AddEffect(robotHit);
		}else{
			GameObject playerHit = ResoucesLoading.Instance.Instantiate( ResoucesLoading.EF_DIREN ,hit.position, hit.rotation );
			playerHit.transform.parent = hit;
			DecalManager.Instance.AddEffect(playerHit);
		}
		hit.renderer.enabled = false;
	}
}
