/*
 * Lazily created singleton that owns the configured-shot camera with its CameraAction, and a
 * separate animated camera rig. CreateCamera either instantiates the ConfigCamera prefab once and
 * reuses it, or attaches a CameraAction to a given camera, then initialises the shot.
 * playCameraAction starts the shot and GetActionIsOver reports its flag. PlayCamAnimation replaces
 * any earlier rig with a fresh one placed at a given transform.
 */
using UnityEngine;
using System.Collections.Generic;
using LogSystem;

public class CameraManager
{


    private static CameraManager m_instance;
    public GameObject m_cameraObj;
    public Camera m_curCamera;
	public Camera m_recoverCamera;
    public CameraAction m_cameraAction;
    public OrbitCamera m_OrbitCamera;

    private GameObject m_CameraAnimationRoot;
    public List<Transform> m_CameraTrans = new List<Transform>();

	public static CameraManager GetInstance()
	{
		if(m_instance == null)
		{
			m_instance = new CameraManager();
		}
		return m_instance;
	}

	public void CreateCamera(int _ID, Camera _camera = null)
	{
        if (_camera == null)
        {
            // The prefab is instantiated only once; later calls reuse it and only reload the shot
            // settings.
            if (m_cameraObj == null)
            {
                GameObject _cameraRoot = Resources.Load("actor/common/ConfigCamera") as GameObject;
                m_cameraObj = GameObject.Instantiate(_cameraRoot) as GameObject;
                m_curCamera = m_cameraObj.GetComponentInChildren<Camera>();
            }

            m_cameraAction = m_cameraObj.GetComponentInChildren<CameraAction>();
        }
        else
        {
            m_curCamera = _camera;
            _camera.gameObject.AddComponent<CameraAction>();
            m_cameraAction = _camera.gameObject.GetComponent<CameraAction>();
        }

        if (m_cameraAction == null)
        {
            Logger.LogError("m_cameraAction is null !!");
        }

		initCameraAction(_ID);
	}
    public void initCameraAction(int _ID)
    {
        m_cameraAction.InitCamera(_ID);
    }
	public void playCameraAction()
	{
		m_cameraAction.PlayAction();
	}
	
	/// <summary>
	/// The CameraAction flag takes precedence whenever one exists. Without an action, no animation
	/// root gives true and an existing root gives false.
	/// </summary>
	public bool GetActionIsOver()
	{
        bool over = false;
        if (m_CameraAnimationRoot == null)
        {
            over = true;
        }
        if (m_cameraAction != null)
        {
            over = m_cameraAction.m_CameraActionOver;
        }
		return over;
	}
	
	/// <summary>
	/// SetRecoverCamera must come first. The recovery camera copies the current camera's enabled
	/// state and the current one is then flipped, so if both start enabled, the current turns off
	/// and the recovery stays on.
	/// </summary>
	public void ChangeCamera()
	{
		m_recoverCamera.enabled  = m_curCamera.enabled;
		m_curCamera.enabled =! m_curCamera.enabled;
	}

	public void SetRecoverCamera(Camera _camera)
	{
	    m_recoverCamera = _camera;
	}

    public void PlayCamAnimation(string name,Transform _Trapos)
    {
        // Any earlier rig is destroyed before the new one is built.
        GameObject.Destroy(m_CameraAnimationRoot);
        GameObject camera_root = Resources.Load("Camera/CameraAnimationRoot") as GameObject;
        m_CameraAnimationRoot = GameObject.Instantiate(camera_root) as GameObject;
        m_CameraAnimationRoot.transform.position = _Trapos.position;
        // The rig takes its position from _Trapos but its angles from the main camera.
        m_CameraAnimationRoot.transform.eulerAngles = Camera.main.transform.eulerAngles;
        m_OrbitCamera = m_CameraAnimationRoot.GetComponent<OrbitCamera>();
        m_OrbitCamera.PlayAni(name);
    }

    public void StopCamAnimation()
    {
        m_OrbitCamera.StopAni();
    }
}
