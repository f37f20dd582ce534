/*
 * Runs the revive board: a 39-second countdown on real time that, on reaching zero, closes the
 * board and moves on to the fail or endless board. The price is 10 diamonds when the PlayerPrefs
 * key GameFirstReBorn is 0 and 100 otherwise, and each price has its own button. Clicks give up,
 * pay diamonds or play a video; a short purse or a pending video sets m_isBuyIng, which freezes
 * the countdown until a BUYSTATE event calls SetBuyState. PopUiManager.m_isReborn, checked each
 * frame, closes the board and sends RESURGENCE.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReBornManager : MonoBehaviour 
{
    private Text m_rebornTime;

    private int m_duringTime =39;//复活时长
    private float m_exeTime;
    private Button m_button;
    private Button m_firstButton;
    private Text m_desText;
    public bool m_isBuyIng;
    private bool m_first;
    private int ReBornNeedDiamond;
	// Use this for initialization
	void Awake () 
    {
        vp_GlobalEvent.Register(EventName.BUYSTATE, SetBuyState);
        m_rebornTime = transform.Find("PanelBg/ImageBg/rebornClock/clockTime").GetComponent<Text>();
        m_button = transform.Find("PanelBg/ImageBg/ButtonReborn").GetComponent<Button>();
        m_firstButton = transform.Find("PanelBg/ImageBg/ButtonFirstReborn").GetComponent<Button>();
        
        // Read once in Awake, so the price chosen in OnEnable stays the same for this board's
        // lifetime.
        m_first = PlayerPrefs.GetInt("GameFirstReBorn", 0)==0?true:false;
        m_desText = transform.Find("PanelBg/ImageBg/curebag/TextIntro").GetComponent<Text>();
	}

    void OnEnable()
    {
        GameSdkUnity.Instance.showBanner();
        m_button.gameObject.SetActive(false);
        m_firstButton.gameObject.SetActive(false);
        if (m_first)
        {
            m_desText.text = Localization.Get("10钻石复活一次，额外赠送二个医疗包");
            m_firstButton.gameObject.SetActive(true);
            ReBornNeedDiamond = 10;
        }
        else
        {
            m_desText.text = Localization.Get("100钻石复活一次，额外赠送二个医疗包");
            m_button.gameObject.SetActive(true);
            ReBornNeedDiamond = 100;
        }
    }

    void OnDisable()
    {
        GameSdkUnity.Instance.hideBanner();
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.BUYSTATE, SetBuyState);
    }

    void Start()
    {
        m_rebornTime.text = "0 0 :  " + m_duringTime.ToString();
        // realtimeSinceStartup keeps advancing while timeScale is 0, so the countdown runs even
        // while the game is paused.
        m_exeTime = Time.realtimeSinceStartup;

        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
    }
	
	// Update is called once per frame
	void Update () 
    {

        if(PopUiManager.GetInstance().m_isReborn)
        {
            RemoveSelf();
            PopUiManager.GetInstance().m_isReborn = false;
            vp_GlobalEvent.Send(EventName.RESURGENCE);
            return;
        }

        float seconds = Time.realtimeSinceStartup;
        // Ticks at most once per second of real time, and not while a purchase or video is
        // pending. m_exeTime moves to the tick time, so a late frame delays the later ticks.
        // Example: from 39, the first tick shows 38, and at 9 the branch below pads the display
        // with a leading 0.
        if(m_exeTime + 1 <= seconds && m_duringTime > 0 && !m_isBuyIng)
        {
            m_exeTime = seconds;
            m_duringTime--;
            if(m_duringTime >=10)
            {
                m_rebornTime.text = "0 0 :  " + m_duringTime.ToString();
            }
            else
            {
                m_rebornTime.text = "0 0 : 0 " + m_duringTime.ToString();
            }
            // A timeout takes the same exit as giving up, except that it does not set the pay way,
            // report a close, call BattleOver or set m_IsGameOver.
            if (m_duringTime <= 0)
            {
                RemoveSelf();
                AfterReborn();
            }
        }
	}


    /// <summary>
    /// In endless mode, it sends ENDLESS_BOARD; in any other mode, it counts one more battle
    /// failure and sends POPFAILBOARD.
    /// </summary>
    public void AfterReborn()
    {
        if (GlobalData.CurModeType == EN_MODETYPE.E_Infinite)
        {
            vp_GlobalEvent.Send(EventName.ENDLESS_BOARD);

        }
        else
        {
            GlobalData.m_totalBattleFail++;
            vp_GlobalEvent.Send(EventName.POPFAILBOARD);

        }

    }
    /// <summary>
    /// 点击按钮
    /// </summary>
    /// <param name="isBuy"></param>
    public void ClickButton(int isBuy)
    {
        // isBuy comes from the button setup: 0 gives up, 18 and 33 both pay ReBornNeedDiamond, 77
        // plays a video ad, and any other value only plays the click sound.
        switch (isBuy)
        {
            case 0:
                BuyManager.GetInstance().m_payWay = DataReportManager.EN_PAY_WAY.POPUP_RESURGENCE;
                DataReportManager.instance.DataEyeForClose(BuyManager.EN_KindType.e_ReBornPre, (int)DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT);
                PlayerDataManager.GetInstance().BattleOver();
                RemoveSelf();
                AfterReborn();
                PlayerDataManager.GetInstance().m_IsGameOver = true;
                break;
            case 18:
            case 33:
                
                // On success, both buttons stay disabled until SetBuyState re-enables them;
                // m_isBuyIng is not set on this path, so the countdown keeps running.
                if (PlayerDataManager.GetInstance().DiamondsChange(-ReBornNeedDiamond))
                {
                    BuyManager.GetInstance().m_payWay = DataReportManager.EN_PAY_WAY.POPUP_RESURGENCE;
                    DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_ReBornPre, (int)DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT);
                    PlayerDataManager.GetInstance().m_IsGameOver = false;
                    m_button.enabled = false;
                    m_firstButton.enabled = false;
                    BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
                    BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_ReBornPre, GameDefine.EN_UnitType.UnitDiamond, -ReBornNeedDiamond, DataReportManager.EN_ITEMSOURCE.ITEM_WEAPON);
                }
                else
                {
                    // Short of diamonds: the countdown freezes, and since both 10 and 100 are at
                    // most 660, ShowDiamondGift opens the e_ABigDiamond pack.
                    m_isBuyIng = true;
                    PopUiManager.GetInstance().ShowDiamondGift(ReBornNeedDiamond);
                }
                break;
            case 77:
                m_isBuyIng = true;
                GameSdkUnity.Instance.showVideoAds("rebron", rebornVideoCallback);
                break;
            default:
                break;
        }
        AudioMusicManager.PlayEffectByID("UI_button");

    }


    //移除弹窗
    public void RemoveSelf()
    {
        // The component sits below the popup root, so the parent is the object that gets
        // destroyed, and the game resumes.
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
    }

    public void SetBuyState()
    {
        m_isBuyIng = false;
        m_button.enabled = true;
        m_firstButton.enabled = true;
    }

    /// <summary>
    /// A successful video revives through the same ShopBuy call with a price of 0; only m_button is
    /// disabled here, not m_firstButton.
    /// </summary>
    private void rebornVideoCallback()
    {
        BuyManager.GetInstance().m_payWay = DataReportManager.EN_PAY_WAY.POP_UP_CHEAPREBORN;
        DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_CheapReborn, (int)DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT);
        PlayerDataManager.GetInstance().m_IsGameOver = false;
        m_button.enabled = false;
        BattleUIManager.Instance.HideEventMask(true, BattleUIManager.HideMaskType.E_commom);
        BuyManager.GetInstance().ShopBuy(BuyManager.EN_KindType.e_ReBornPre, GameDefine.EN_UnitType.UnitDiamond, 0f, DataReportManager.EN_ITEMSOURCE.ITEM_WEAPON);
    }
}
