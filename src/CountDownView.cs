/*
 * World-space countdown display driven by a CountDownData. Each frame it advances the data, fills
 * a slider image with the remaining fraction and shows whole seconds rounded up, while facing the
 * camera. It plays a looping warning clip when enabled and switches to a second clip once five
 * seconds or less remain. When the data reports over, it hides its GameObject, which fires
 * m_onClose, and it calls m_onTimeover only if time actually ran down.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountDownView : MonoBehaviour
{
    private GameObject m_timeGo;
    private Image m_timeSliderImage;
    private Text m_timeNumText;

    private CountDownData m_data;

    private AudioSource m_audio;
    public AudioClip[] m_warnClips; 
    /// <summary>
    /// 开始调用
    /// </summary>
    public System.Action m_onTimeStart;
    /// <summary>
    /// 更新调用
    /// </summary>
    public System.Action m_onTimeUpdate;
    /// <summary>
    /// 倒计时结束调用
    /// </summary>
    public System.Action m_onTimeover;
    /// <summary>
    /// 物体被销毁调用
    /// </summary>
    public System.Action m_onClose;

    private bool singFast;

    /// <summary>
    /// 初始化倒计时
    /// </summary>
    public void Init(CountDownData data)
    {
        m_data = data;
        transform.LookAt(Camera.main.transform.position);
        transform.Rotate(new Vector3(0,180,0));
        float dist = Mathf.Abs(Vector3.Distance(transform.position, Camera.main.transform.position));
        // Scale grows with camera distance so apparent size stays roughly constant: 24 units away
        // gives 0.01 on x and y.
        transform.localScale = new Vector3(dist / 2400, dist / 2400, 1);
    }

	void Awake () 
    {
        m_timeGo = transform.Find("Time").gameObject;
        m_timeSliderImage = m_timeGo.transform.Find("SliderImage").GetComponent<Image>();
        m_timeNumText = m_timeGo.transform.Find("NumText").GetComponent<Text>();
        m_audio = GetComponent<AudioSource>();
	}

    void OnEnable()
    {
        // m_warnClips needs at least one element here and two for the switch in Update, or
        // indexing throws.
        if (m_warnClips != null && m_warnClips[0] != null)
        {
            AudioMusicManager.PlayEffectByID(m_warnClips[0].name,m_audio,0f,true);
        }
        singFast = false;
    }
    void OnDisable()
    {
        if (m_onClose != null)
        {
            m_onClose();
        }
    }

	void Start () 
    {
        if (m_onTimeStart != null)
        {
            m_onTimeStart();
        }
	}
	
	void Update () 
    {
        //如果没有进行初始化
        if (m_data == null)
        {
            return;
        }

        // singFast is reset in OnEnable, so the clip switch happens once per enable.
        if (m_data.m_curTime <= 5 && !singFast)
        {
            singFast = true;
            if (m_warnClips != null && m_warnClips[1] != null)
            {
                AudioMusicManager.StopEffectByID(m_warnClips[0].name);
                AudioMusicManager.PlayEffectByID(m_warnClips[1].name,m_audio,0f,true);
            }
        }

        //倒计时结束了
        if (m_data.m_timeOver)
        {
            //倒计时规定的时间已过才调用倒计时结束函数
            if (m_onTimeover != null && m_data.m_curTime <= m_data.m_minTime)
            {
                m_onTimeover();
            }
            gameObject.SetActive(false);
            return;
        }

        //执行倒计时功能的更新
        if (m_onTimeUpdate != null)
        {
            m_onTimeUpdate();
        }
        //如果倒计时没结束需要更新倒计时功能 
        m_data.Update(Time.deltaTime);
        //设置时间进度条比例 
        m_timeSliderImage.fillAmount = m_data.m_timePercent; 
        //设置倒计时文本数值
        m_timeNumText.text = Mathf.CeilToInt(m_data.m_curTime).ToString();
        //重置倒计时朝向
        transform.rotation = Quaternion.LookRotation(transform.position - Camera.main.transform.position,Vector3.up);
	}
}
