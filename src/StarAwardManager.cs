/*
 * Shows a chapter's star total out of 15 and the state of its diamond box, and opens the sibling
 * StarAwardPg page to claim the box. The chapter comes from Start or from the CURCHAPTER global
 * event, which is registered in Awake and unregistered in OnDestroy. The saved flag decides the
 * box image. A claim on the page calls back to switch the box to its claimed look.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
public class StarAwardManager : MonoBehaviour
{
	Image m_awardImg;
	Text m_starCountText;
	Transform m_starAwardPg;
	StarAwardPg m_starpg;
	Transform m_awardTrans;
	Transform m_boxEffect;

	public Sprite[] m_sprites;
	int StarCount {
		get;
		set;
	}
	int Chapter {
		get;
		set;
	}
	void Awake ()
	{
		m_awardImg = transform.Find ("AwardImage").GetComponent<Image> ();
		m_starCountText = transform.Find ("StarCount").GetComponent<Text> ();
		m_boxEffect = transform.Find ("Box/ef_baoxiang_texiao");
		vp_GlobalEvent<int>.Register (EventName.CURCHAPTER, SetChapter);
	}

	/// <summary>
	/// The menu's level page opens on the level last chosen (level 1 before any), so the box starts on its chapter.
	/// </summary>
	void Start ()
	{
		SetChapter (GlobalData.levelNum > 0 ? (int)GlobalData.ChapterNum : 1);
	}

	void OnDestroy ()
	{
		vp_GlobalEvent<int>.Unregister (EventName.CURCHAPTER, SetChapter);
	}

	public void SetChapter (int chapter)
	{
		Chapter = chapter;
		StarCount = SaveManager.Instance.ModeGroup [(int)GlobalData.CurModeType].GetPassLevelStars (Chapter);

		int flag = SaveManager.Instance.GetChapterDiamondFlag (Chapter);//0 是不能领取 1是可领取 2是已领取
		if (!m_awardImg.gameObject.activeSelf) {
			m_awardImg.gameObject.SetActive (true);
		}
		if (!m_boxEffect.gameObject.activeSelf) {
			m_boxEffect.gameObject.SetActive (true);
		}
		// Flag 0 is checked again on every call. With 15 stars the saved flag becomes 1 and the
		// claimable image shows. Otherwise the image is hidden and 0 is saved: for example, 12
		// stars shows "12/15" with no box image.
		if (flag == 0) {
			int modifyFlag;
			if (StarCount == 15) {//3*5=15这里写死，因为局内星星只有5局，正常游戏应该读取配置表
				m_awardImg.sprite = m_sprites [0];
				modifyFlag = 1;
			} else {
				m_awardImg.gameObject.SetActive (false);
				modifyFlag = 0;
			}
			SaveManager.Instance.SetChapterDiamondFlag (Chapter, modifyFlag);
		} else if (flag == 1) {
			m_awardImg.sprite = m_sprites [0];
			m_awardImg.SetNativeSize ();
		} else if (flag == 2) {
			m_awardImg.sprite = m_sprites [1];
			m_awardImg.SetNativeSize ();
			m_boxEffect.gameObject.SetActive (false);
		}
		m_starCountText.text = string.Format ("{0}/{1}", StarCount, 15);
	}

	public void BoxBtnClick ()
	{
		m_starAwardPg = this.transform.parent.Find ("StarAwardPg");
		m_starpg = m_starAwardPg.FindChild ("StarAwardPg").GetComponent<StarAwardPg> ();
		m_starAwardPg.gameObject.SetActive (true);
		m_starpg.CurChapter = Chapter;
		// Setting CurChapter refreshes the page's diamond count and buttons. The callback lets a
		// claim switch this box to the claimed sprite and stop its effect.
		m_starpg.OnGetDiamondCall = OnUpdateUI;
	}

	void OnUpdateUI ()
	{
		m_awardImg.sprite = m_sprites [1];
		m_awardImg.SetNativeSize ();
		m_boxEffect.gameObject.SetActive (false);
	}



}
