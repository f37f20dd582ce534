/*
 * Fills a level-up popup with the player's level and hero stats before and after levelling, plays
 * a sound and a particle effect, and raises the energy limit. Awake caches the text fields and
 * spawns the effect. Start reads the previous level stored on PopUiManager, writes the current
 * level back, and fills both columns from the hero table. RemoveSelf closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayLvUp : MonoBehaviour
{
	private
	Text	m_bmAftLv;

	private
	Text	m_bmBefLv;

	private
	Text	m_hpBef;

	private
	Text	m_hpAft;

	private
	Text	m_defenseBef;

	private
	Text	m_defenseAft;

	private
	Text	m_moveBef;

	private
	Text	m_moveAft;

	private
	Text	m_EnergyBef;

	private
	Text	m_EnergyAft;
	private
	GameObject	m_lvupEffect;
	[SerializeField]
	private
	GameObject	m_effect;

	void Awake ()
	{
		m_bmAftLv = transform.Find ("lvUpBg/lvUpMatel/bmAfterLvup").GetComponent<Text> ();
		m_bmBefLv = transform.Find ("lvUpBg/lvUpMatel/bmBeforeLvup").GetComponent<Text> ();
		m_hpBef = transform.Find ("lvUpBg/lvUpInfoBg/hpbeforfText").GetComponent<Text> ();
		m_hpAft = transform.Find ("lvUpBg/lvUpInfoBg/hpafterText").GetComponent<Text> ();
		m_defenseBef = transform.Find ("lvUpBg/lvUpInfoBg/defensebeforfText").GetComponent<Text> ();
		m_defenseAft = transform.Find ("lvUpBg/lvUpInfoBg/defenseafterText").GetComponent<Text> ();
		m_moveBef = transform.Find ("lvUpBg/lvUpInfoBg/movebeforfText").GetComponent<Text> ();
		m_moveAft = transform.Find ("lvUpBg/lvUpInfoBg/moveafterText").GetComponent<Text> ();
		m_EnergyBef = transform.Find ("lvUpBg/lvUpInfoBg/itemUp/energybeforfText").GetComponent<Text> ();
		m_EnergyAft = transform.Find ("lvUpBg/lvUpInfoBg/itemUp/energyafterText").GetComponent<Text> ();
		//加载特效预制
		m_lvupEffect = Instantiate (m_effect) as GameObject;
		// The new instance has no parent yet, so this world position is also its local position.
		// SetParent with worldPositionStays false keeps that value, leaving the effect at an
		// offset of (17, -323, 0) from this transform.
		m_lvupEffect.transform.position = new Vector3 (17, -323, 0);
		m_lvupEffect.transform.SetParent (transform, false);
	}

	void Start ()
	{
		//播放音效  UI_levelup_hero
		AudioMusicManager.PlayEffectByID ("UI_levelup_hero");
		int aftLv = PlayerDataManager.GetInstance ().P_playerData.m_level;
		// m_exeLv holds the level last shown. Writing the current level back on the next line
		// makes the next popup compare from here: for example, 4 shows as the before level and 5
		// as the after level.
		int befLv = PopUiManager.GetInstance ().m_exeLv;
		PopUiManager.GetInstance ().m_exeLv = PlayerDataManager.GetInstance ().P_playerData.m_level;//更新等级 
		m_bmBefLv.text = befLv.ToString ();
		m_bmAftLv.text = aftLv.ToString ();
		HeroData aftData = PlayerDataManager.GetInstance ().GetHeroDataByLevel (aftLv);
		m_hpAft.text = ((int)aftData.hero_total_HP).ToString ();
		m_defenseAft.text = ((int)aftData.hero_total_def).ToString ();
		m_moveAft.text = aftData.hero_total_speed.ToString ();
		// The energy shown is the level's hero maximum plus the base recovery limit. The limit
		// update below uses only the level's maximum, cast to int.
		m_EnergyAft.text = (aftData.hero_Energy_max + EnergyMgr.Instance.m_myData.m_recoverLimitBase).ToString ();
		EnergyMgr.Instance.UpdateEnergyLimitUp (((int)aftData.hero_Energy_max));

		HeroData befData = PlayerDataManager.GetInstance ().GetHeroDataByLevel (befLv);
		m_hpBef.text = ((int)befData.hero_total_HP).ToString ();
		m_defenseBef.text = ((int)befData.hero_total_def).ToString ();
		m_moveBef.text = befData.hero_total_speed.ToString ();
		m_EnergyBef.text = (befData.hero_Energy_max + EnergyMgr.Instance.m_myData.m_recoverLimitBase).ToString ();
		m_lvupEffect.GetComponent<ParticleSystem> ().Play ();
	}

	void Update ()
	{
	}

	public void RemoveSelf ()
	{
		vp_GlobalEvent<int>.Send ("GUIDE_START", (int)UIGuide.EN_GUIDE.GUIDE_53);
		// The popup root is this object's parent, so the parent is what PopUiManager removes.
		PopUiManager.GetInstance ().RemovePopUI (transform.parent.gameObject);
		GameSdkUnity.Instance.hideBanner ();
	}
}
