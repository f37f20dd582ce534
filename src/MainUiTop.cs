/*
 * Shows the top bar's energy, gold, diamonds, level and experience. Start caches the text and
 * image components, fills them once and refills them on every PLAYERDATACHANGE until OnDestroy
 * unregisters. Update redraws the energy recovery countdown and its fill bar each frame while the
 * countdown text is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MainUiTop : MonoBehaviour
{
    private Text m_textVit;
    private Text m_textGold;
    private Text m_textDiamond;
    private Text m_textLvl;
    private Image m_barExp;
    private Text m_energyTimeText;
    private Image m_energyTimeSlider;

    //按钮音效
    protected AudioSource m_Audio;

    private System.Object m_animPos;


    void Start()
    {
        m_textVit = transform.Find("PanelTop/Energy/TextVit").GetComponent<Text>();
        m_textGold = GameObject.Find("TextGold").GetComponent<Text>();
        m_textDiamond = GameObject.Find("TextDiamond").GetComponent<Text>();
        m_textLvl = GameObject.Find("TextLvl").GetComponent<Text>();
        m_barExp = GameObject.Find("ImagePlayerExp").GetComponent<Image>();
        m_energyTimeText = transform.Find("PanelTop/Energy/timeText").GetComponent<Text>();
        m_energyTimeSlider = transform.Find("PanelTop/Energy/timeSlider/Foreground").GetComponent<Image>();

        //按钮音效
        m_Audio = transform.gameObject.GetComponent<AudioSource>();
        UpdateUi();

        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, UpdateUi);
    }

    private void UpdateUi()
    {

        // The countdown shows only while energy is still recovering; once recovery is over the
        // slider is set full and Update stops changing it.
        m_energyTimeText.gameObject.SetActive(!EnergyMgr.Instance.IsRecoverOver());
        if (EnergyMgr.Instance.IsRecoverOver())
        {
            m_energyTimeSlider.fillAmount = 1;
        }

        // Energy as current over limit, for example "35 / 50".
        m_textVit.text = string.Format("{0} / {1}", EnergyMgr.Instance.m_myData.m_curEnergy, EnergyMgr.Instance.m_myData.m_recoverLimit);
        m_textGold.text = PlayerDataManager.GetInstance().GoldMoney.ToString();
        m_textDiamond.text = PlayerDataManager.GetInstance().Diamonds.ToString();
        m_textLvl.text = PlayerDataManager.GetInstance().GetPlayerLevel().ToString();
        m_barExp.fillAmount = (int)PlayerDataManager.GetInstance().m_playerData.hero_cur_EXP / PlayerDataManager.GetInstance().m_playerData.hero_MaxEXP;

    }

    /// <summary>
    /// Button 1 opens the gold popup and button 2 the energy purchase board; 0 and any other value
    /// only play the click sound through m_Audio.
    /// </summary>
    public void BuyBut(int buyId)
    {
        AudioMusicManager.PlayEffectByID("UI_button", m_Audio, 0, false);
        switch (buyId)
        {
            case 0:
                break;
            case 1:
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_ABigGold,true);
                break;
            case 2:
                EnergyMgr.Instance.ShowBuyBoard("作战行动力");
                break;
            default:
                break;
        }
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, UpdateUi);
    }

    void Update()
    {
        if (m_energyTimeText.gameObject.activeSelf)
        {
            // Minutes are shown as returned and seconds are padded to two digits, for example
            // 4:07.
            m_energyTimeText.text = string.Format("{0}:{1}", EnergyMgr.Instance.GetMinute(), EnergyMgr.Instance.GetSecond().ToString("00"));
            m_energyTimeSlider.fillAmount = EnergyMgr.Instance.GetPercent();
        }

    }
}
