/*
 * Fills one equipped-weapon card on the menu. m_weaponIndexId picks the first, second or third
 * slot from PlayerDataManager, whose values pack weapon id and level as id*1000+level, and
 * OnEnable redraws the card from scratch each time. A filled slot shows name, icon, level,
 * combined power and stars from the wpnConfig and wpn_parts tables. An empty slot blanks the
 * fields, and for slots 1 and 2 it also shows the cover with a localized no-weapon text.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class MainWeaponData : MonoBehaviour
{
    private Text m_textTypeName;
    private Text m_textName;
    private Text m_textPower;
    private Image m_imgWeaponIcon;

    /// <summary>
    /// 0, 1 or 2 for the first, second or third weapon slot; any other value falls back to the
    /// first.
    /// </summary>
    public int m_weaponIndexId = 0;


    private Text m_textLevel;//武器等级

    private GameObject m_panelCover;//无武器遮罩
    private Text m_textNoWeapon2;//未装备详情文本

    private Image[] m_star;//武器星星

    void Awake()
    {
        m_textTypeName = transform.Find("goodName").GetComponent<Text>();
        m_textName = transform.Find("gunName").GetComponent<Text>();
        m_textPower = transform.Find("TextWpower2").GetComponent<Text>();
        m_imgWeaponIcon = transform.Find("goodIcon").GetComponent<Image>();

        m_textLevel = transform.Find("lvText").GetComponent<Text>();

        m_panelCover = transform.Find("PanelCover").gameObject;
        m_textNoWeapon2 = transform.Find("TextNoWeapon2").GetComponent<Text>();

        m_textTypeName.text = string.Empty;

        // Six star images, found as ImageStar0 to ImageStar5 under ImageStar.
        m_star = new Image[6];

        for (int i = 0; i < m_star.Length; i++)
        {
            m_star[i] = transform.Find("ImageStar/ImageStar" + i).GetComponent<Image>();
        }

        // The level label is disabled here; UpdateUi still writes its text.
        m_textLevel.enabled = false;
    }

    void OnEnable()
    {
        UpdateUi();
    }

    private void UpdateUi()
    {
        // Every star and the cover are reset first because the card is redrawn on each enable.
        for (int i = 0; i < m_star.Length; i++)
        {
            m_star[i].enabled = false;
        }

        m_panelCover.SetActive(false);

        // 1102005 gives weapon 1102 at level 5; 0 means an empty slot.
        int tempWeaponID = PlayerDataManager.GetInstance().GetFirstWeaponIDs() / 1000;//第一把武器Id
        int tempWeaponLevel = PlayerDataManager.GetInstance().GetFirstWeaponIDs() % 1000;//武器等级

        switch (m_weaponIndexId)
        {
            case 1:
                tempWeaponID = PlayerDataManager.GetInstance().GetSecondWeaponIDs() / 1000;//第二把武器Id
                tempWeaponLevel = PlayerDataManager.GetInstance().GetSecondWeaponIDs() % 1000;//武器等级

                if (tempWeaponID <= 0)
                {
                    m_textNoWeapon2.text = language.Instance().get(64, "word");
                    m_panelCover.SetActive(true);
                }
                else
                {
                    m_textNoWeapon2.text = string.Empty;
                }


                break;
            case 2:
                tempWeaponID = PlayerDataManager.GetInstance().GetThirdWeaponIDs() / 1000;//第三把武器Id
                tempWeaponLevel = PlayerDataManager.GetInstance().GetThirdWeaponIDs() % 1000;//武器等级
                if (tempWeaponID <= 0)
                {
                    m_textNoWeapon2.text = language.Instance().get(64, "word");
                    m_panelCover.SetActive(true);
                }
                else
                {
                    m_textNoWeapon2.text = string.Empty;
                }
                break;
            default:
                break;

        }
        if (tempWeaponID > 0)
        {
            m_textName.text = wpnConfig.Instance().getById(tempWeaponID.ToString(), "wpn_name");
            m_imgWeaponIcon.enabled = true;
            string tempIconPath = wpnConfig.Instance().getById(tempWeaponID.ToString(), "wpn_config");
            Texture2D tempTexture = Resources.Load(tempIconPath) as Texture2D;
            // The sprite is cut from a fixed 470x170 region at the texture's origin, with a
            // centred pivot.
            m_imgWeaponIcon.sprite = Sprite.Create(tempTexture, new Rect(0, 0,470,170), new Vector2(0.5f, 0.5f));
            m_imgWeaponIcon.SetNativeSize();

            m_textLevel.text = "Lv." + tempWeaponLevel;

            // Power is the weapon's base wpn_combat plus the wpn_combat_add of each part
            // configured for parts 1 to WEAPONPARTALLNUM.
            int tempPowerValue = wpnConfig.Instance().getIntById(tempWeaponID.ToString(), "wpn_combat");
            for (int j = 0; j < WeaponDataManager.WEAPONPARTALLNUM; j++)
            {
                int tempPartID = WeaponDataManager.instance.GetPartConfigID(tempWeaponID, j + 1);//部件id
                tempPowerValue = tempPowerValue + wpn_parts.Instance().getIntById(tempPartID.ToString(), "wpn_combat_add");
            }

            m_textPower.text = tempPowerValue.ToString();
            int highestStar = wpnConfig.Instance().getIntById(tempWeaponID.ToString(), "highest_star");
            // Lights the first highest_star of the six stars.
            for (int i = 0; i < highestStar; i++)
            {
                m_star[i].enabled = true;
            }

        }
        else
        {
            m_textTypeName.text = string.Empty;
            m_textName.text = string.Empty;
            m_textPower.text = string.Empty;
            m_imgWeaponIcon.enabled = false;
            m_textLevel.text = string.Empty;
        }
    }

    void OnDestroy()
    {
    }

}
