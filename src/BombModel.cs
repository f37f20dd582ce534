/*
 * Bomb component that shows a child "Flash" object and, on explosion, hides it. It then sends an
 * explosion-create event from its own GameObject, broadcasts a no-reborn event, and one second
 * later broadcasts game failure with the enemy model stored through SetModel. The flash is hidden
 * again each time the object is enabled.
 */
using UnityEngine;

public class BombModel : MonoBehaviour {

	private GameObject m_flash;

	private EnemyModel m_enemyModel;
	
	// Use this for initialization
	void Awake () {
		m_flash = transform.Find("Flash").gameObject;
	}

	void OnEnable()
	{
		m_flash.SetActive(false);
	}
	
	public void SetModel(EnemyModel model)
	{
		m_enemyModel = model;
	}

	/// <summary>
	/// set flash active
	/// </summary>
	public void OpenFlash()
	{
		m_flash.SetActive(true);
	}

	/// <summary>
	/// Opens the explode.
	/// </summary>
	public void OpenExplode()
	{
		m_flash.SetActive(false);
		DamageInfo.DamageType m_damageType = DamageInfo.DamageType.AllExplosion;
		
		ItemUseData itemData = new ItemUseData();
		itemData.Item_type = 5;
		itemData.Item_range = 100;
		itemData.Item_damage_lower = 1000000;
		itemData.Item_damage_upper = 1000000;
		vp_TargetEvent<DamageInfo.DamageType, ItemUseData>.Send(this.gameObject, EventName.EXPLOSION_CREATE, m_damageType, itemData,vp_TargetEventOptions.DontRequireReceiver);
		// 爆炸不复活
		vp_GlobalEvent.Send(EventName.NO_REBORN);
		// The failure event carries whatever SetModel stored, which is null if SetModel was never
		// called.
		TimerUtil.In(1.0f ,DelaySendFailed);
		
	}
	
	/// <summary>
	/// Delaies the send failed.
	/// </summary>
	void DelaySendFailed()
	{
		vp_GlobalEvent<EnemyModel>.Send(EventName.GAMEFAIL_MODE, m_enemyModel);
	}
}
