using UnityEngine;

public class SuccessBuyBorad : MonoBehaviour
{

    private Animation m_anim;
    void Awake()
    {
        m_anim = transform.Find("PanelBg").GetComponent<Animation>();
        if (Time.timeScale == 0)
        {
            m_anim.enabled = false;
        }
    }

    // Use this for initialization
    void Start()
    {
#if UNITY_ANDROID
		vp_GlobalEvent<int>.Send("GUIDE_START", 40);
#endif
    }
    
	// Update is called once per frame
    void Update()
    {

    }

    public void RemoveSelf()
    {
        GameObject.DestroyImmediate(transform.parent.gameObject);
		#if UNITY_ANDROID
        vp_GlobalEvent<int>.Send("GUIDE_FINISH",33);
        vp_GlobalEvent<int>.Send("GUIDE_START",41);
		#endif
        AudioMusicManager.PlayEffectByID("UI_button");
    }

}
