/*
 * Claim page for a chapter's star diamond reward. Setting CurChapter reads the reward amount from
 * the level_title table, shows it as "X" followed by the count, and activates the one of three
 * status buttons that matches the saved flag. GetDiamond grants the reward only after ShowBtns has
 * seen flag 1, then shows the claimed button and notifies the caller through OnGetDiamondCall.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class StarAwardPg : MonoBehaviour
{
	public delegate void OnGetDiamond ();

	public OnGetDiamond OnGetDiamondCall;
	/// <summary>
	/// The buttons are indexed by the saved flag: 0 is not achieved, 1 is claimable, 2 is already
	/// claimed.
	/// </summary>
	private Transform[] m_starBtns = new Transform[3];
	int m_curChapter;
	Text m_diamond;
	int m_flag;

	public int CurChapter {
		get { 
			return m_curChapter;
		} 
		set {
			m_curChapter = value;
			ShowDiamondCount ();
		}
	}

	public int CurDiamond {
		get;
		set;
	}

	void Awake ()
	{
		m_starBtns [0] = transform.Find ("BtnStatus/NotAchieveBtn");
		m_starBtns [1] = transform.Find ("BtnStatus/BeReceive");
		m_starBtns [2] = transform.Find ("BtnStatus/AlReadyReceive");
		m_diamond = transform.Find ("Diamond/count").GetComponent<Text> ();
	}

	void ShowDiamondCount ()
	{
		CurDiamond = level_title.Instance ().getIntById (CurChapter.ToString (), "reward_number1");
		m_diamond.text = string.Format ("{0}{1}", "X", CurDiamond);
		ShowBtns ();
	}

	void ShowBtns ()
	{
		int flag = SaveManager.Instance.GetChapterDiamondFlag (CurChapter);
		if (flag == 1) {
			// m_flag also serves as the value saved on claim, so 2 here both allows GetDiamond and
			// marks the chapter as claimed. Flag 0 or 2 leaves m_flag unchanged.
			m_flag = 2;
		}
		for (int i = 0; i < 3; i++) {
			if (i == flag) {
				m_starBtns [i].gameObject.SetActive (true);
			} else {
				m_starBtns [i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Works only when m_flag is 2. It grants CurDiamond diamonds with source ITEM_STARS, saves the
	/// chapter as claimed, and plays an effect for 1 second.
	/// </summary>
	public void GetDiamond ()
	{
		if (m_flag == 2) {
			GameDefine.ObjectInfo info = new GameDefine.ObjectInfo ();
			info.objectType = GameDefine.EN_ObjectType.ObjectDiamond;
			info.objectId = CurChapter;
			info.objectNum = CurDiamond;

			DataReportManager.instance.STARS_TEMP = CurChapter;
			AddObjectManager.Instance.AddObjectByObjectInfo (info, (int)DataReportManager.EN_ITEMSOURCE.ITEM_STARS);
			SaveManager.Instance.SetChapterDiamondFlag (CurChapter, m_flag);
			Object box = Resources.Load<GameObject> ("effect/uief_goumaichenggong");
			GameObject boxOpen = Instantiate (box) as GameObject;
			boxOpen.name = "eff";
			boxOpen.transform.SetParent (this.transform);
			boxOpen.transform.localPosition = Vector3.zero;
			boxOpen.transform.localRotation = Quaternion.identity;
			boxOpen.transform.localScale = Vector3.one;
			ShowRewardBtn (2);
			OnGetDiamondCall ();
			// The effect object is passed to TimerUtil, which hands it back to DestroyEff after
			// the one-second delay.
			TimerUtil.In (1f, DestroyEff, boxOpen);
		}
	}

	void ShowRewardBtn (int index)
	{
		for (int i = 0; i < 3; i++) {
			if (i == index) {
				m_starBtns [i].gameObject.SetActive (true);
			} else {
				m_starBtns [i].gameObject.SetActive (false);
			}
		}
	}

	public void ClosePage ()
	{
		// Hides the parent, which is the StarAwardPg container that StarAwardManager activated.
		this.gameObject.transform.parent.gameObject.SetActive (false);
	}

	void DestroyEff (object obj)
	{
		Destroy ((GameObject)obj);
	}


}
