/*
 * Runs the loading screen. Start frees unused assets, finds the bar and point images, and starts a
 * coroutine that shows a random tip and begins loading GlobalData.m_nextScene asynchronously.
 * Update then mirrors the load progress into the bar fill and the point's position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    float time;
    int nowFrame;
    //异步,等待场景加载完成
    AsyncOperation async;
    float progress;
    Image m_loadingBar;
    Image m_loadingPoint;
    Vector3 m_localPosition;
    private AudioSource m_Audio;
    void Awake()
    {

    }
    void Start()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        m_loadingBar = GameObject.Find("Image_full").GetComponent<Image>();
        m_loadingPoint = GameObject.Find("Image_point").GetComponent<Image>();
        m_localPosition = m_loadingPoint.transform.localPosition;
        m_loadingBar.fillAmount = 0;
        // StartCoroutine runs loadScene up to its first yield, so async is already assigned before
        // the first Update reads it.
        StartCoroutine(loadScene());

        m_Audio = gameObject.GetComponent<AudioSource>();
        if (m_Audio != null)
        {
        }
    }
    
    void OnDestroy()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    IEnumerator loadScene()
    {
        Text tipText = GameObject.Find("TextTip").GetComponent<Text>();

        // Range with ints excludes the upper bound, so with n tips the index is 0 to n-1.
        int tipIndex = UnityEngine.Random.Range(0, tips.Instance().num());
        tipText.text = tips.Instance().get(tipIndex, "tips_word");
        //异步调用，需要时间，将在新场景一直等待
        async = Application.LoadLevelAsync(GlobalData.m_nextScene);
        yield return async;
    }

    // Update is called once per frame
    void Update()
    {
        progress = async.progress;
        m_loadingBar.fillAmount = progress;
        // The point moves right by progress times 760 units, e.g. progress 0.5 places it 380 units
        // from its start.
        m_loadingPoint.transform.localPosition = m_localPosition + new Vector3(progress * 760, 0);
    }
}
