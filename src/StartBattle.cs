/*
 * Shows the energy a level costs whenever its start panel is enabled. On start it spends that
 * energy and loads the "loading" scene in adventure mode, or opens the energy purchase board if
 * spending fails.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class StartBattle : MonoBehaviour
{
	private GameObject m_energyGo;
	private GameObject m_needEnergyObject;
	private Text m_needEnergyText;

	void Awake ()
	{
		this.m_energyGo = transform.Find ("Energy").gameObject;
		this.m_needEnergyObject = this.transform.Find ("Energy/Text").gameObject;
		if (this.m_needEnergyObject) {
			m_needEnergyText = m_needEnergyObject.GetComponent<Text> ();
		}
	}
	void OnEnable ()
	{
		ShowNeedEnergy ();
	}

	/// <summary>
	/// 显示关卡需要的能量
	/// </summary>
	void ShowNeedEnergy ()
	{
		int nNeedEnergy = level.Instance ().getIntById (GlobalData.levelNum.ToString (), "energy");
		if (nNeedEnergy == -1) {
			// A value of -1 in the level table means no cost, so the energy group is hidden. A
			// cost of 6 shows as "-6".
			m_energyGo.SetActive (false);
		} else {
			m_energyGo.SetActive (true);
			if (false != this.m_needEnergyText) {
				this.m_needEnergyText.text = string.Format ("-{0}", nNeedEnergy);
			}
		}
	}

	public void StartLoading ()
	{
		int[] status = SaveManager.Instance.loadLevelStatus ();

		// levelNum is 1-based, so level 3 reads status[2]. A value of 2 marks the level as already
		// finished.
		if(status[(int)GlobalData.levelNum - 1] == 2 ){	// 判断是否是闯过的关卡
			GlobalData.m_isfinishLevel = true;
		}

		// The level table's cost, as the button shows it; a hidden cost (-1) spends nothing.
		int nNeedEnergy = level.Instance ().getIntById (GlobalData.levelNum.ToString (), "energy");
		if (-1 == nNeedEnergy) {
			nNeedEnergy = 0;
		}
		Debug.Log ("==========" + nNeedEnergy);
		// The scene load and the guide event happen only when UseEnergy reports success.
		if (EnergyMgr.Instance.UseEnergy (nNeedEnergy)) {
			GlobalData.SetModeType (EN_MODETYPE.E_Adventure);

			Application.LoadLevel ("loading");
			//新手引导
			vp_GlobalEvent<int>.Send ("GUIDE_FINISH", (int)(UIGuide.EN_GUIDE.GUIDE_5));
		} else {
			Debug.Log ("==========行动力不足");
			EnergyMgr.Instance.ShowBuyBoard ("行动力不足");

        }
	}
}
