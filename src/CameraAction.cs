/*
 * Drives a secondary camera through one configured shot. InitCamera reads a CameraConfig row by
 * ID, picks a target object, sets the field of view and leaves the camera off. PlayAction then
 * enables it and schedules a move, a rotation and a field-of-view change toward the target, each
 * after its own configured delay. Move and rotation either jump or ease per frame in coroutines,
 * while the field of view jumps or changes at a constant rate over a set time. m_CameraActionOver,
 * read by CameraManager, becomes true at once or after disenableTime, when the camera is switched
 * off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using LogSystem;

public class CameraAction : MonoBehaviour {

	/// <summary>
	/// Sign of each 0.1 alpha step in FadeCamera: +1 toward opaque, -1 toward transparent.
	/// </summary>
	int m_FadeDir = 1;

	int m_ID;
	int m_Enable ;    //1 到新地点并使用新角度  0 不移动只改角度  -1 取消新视角
	int m_targetObj;  //move和Rotate目标
	float m_moveSpeed;    //移动速度
	int m_moveType;   //0没有  1动态移动  2一瞬间
	float  m_moveDelay;  //延迟时间
	float m_TargetFOV; //视角
	float m_ChangeTime; //视角改变时间
	int m_ChangeType;//0没有  1动态移动  2一瞬间
	float  m_ChangeDelay;//视角改变延迟时间
	float m_rotateSpeed; //旋转速度
	int   m_rotateType;  //0没有  1动态移动  2一瞬间
	float m_rotateDelay; //旋转延迟
	float m_FadeIn;   //遮罩淡入耗时
	float m_FadeOut;  //遮罩淡出耗时
	float m_disenableTime;//新视角耗时
	
	GameObject m_TarGameObject;
	private Camera m_camera;
	private Quaternion m_targetRotation;
	private Coroutine m_rotateRoutine;
	private Color m_color ;
    private Image m_backImage;
    private float m_curFadeAlpha = 0;

	public bool m_CameraActionOver = false;

	// Use this for initialization
	void Awake () {
		// The child camera starts from the main camera's angles, position and field of view, so a
		// shot with no move or rotation begins from the current view.
		m_camera = GetComponentInChildren<Camera>();
		m_camera.transform.eulerAngles = Camera.main.transform.eulerAngles;
		m_camera.transform.position = Camera.main.transform.position;
        m_camera.fieldOfView = Camera.main.fieldOfView;
        m_backImage = GetComponentInChildren<Image>();
		m_color = GUI.color;
	}
	
	void OnDestroy()
	{
	}
	
	void Start () {
	}
	
	private void Update () {
	}
	
	/// <summary>
	/// Each setting is looked up with the ID turned into a string, so 12 becomes "12".
	/// </summary>
	void LoadCameraConfig(int _ID)
	{
		m_Enable = CameraConfig.Instance().getIntById(""+_ID,"Enable");    
		m_targetObj = CameraConfig.Instance().getIntById(""+_ID,"targetObj");
		m_moveSpeed = CameraConfig.Instance().getFloatById(""+_ID,"moveSpeed");   
		m_moveType = CameraConfig.Instance().getIntById(""+_ID,"moveType");  
		m_moveDelay = CameraConfig.Instance().getFloatById(""+_ID,"moveDelay"); 
		m_TargetFOV = CameraConfig.Instance().getFloatById(""+_ID,"TargetFOV");
		m_ChangeTime = CameraConfig.Instance().getFloatById(""+_ID,"ChangeTime");
		m_ChangeType = CameraConfig.Instance().getIntById(""+_ID,"ChangeType");
		m_ChangeDelay = CameraConfig.Instance().getFloatById(""+_ID,"ChangeDelay");
		m_rotateType = CameraConfig.Instance().getIntById(""+_ID,"rotateType");
		m_rotateSpeed = CameraConfig.Instance().getFloatById(""+_ID,"rotateSpeed");
		m_rotateDelay = CameraConfig.Instance().getFloatById(""+_ID,"rotateDelay");
		m_FadeIn = CameraConfig.Instance().getFloatById(""+_ID,"FadeIn");
		m_FadeOut = CameraConfig.Instance().getFloatById(""+_ID,"FadeOut");
		m_disenableTime = CameraConfig.Instance().getFloatById(""+_ID,"disenableTime");

		// Picks the target for move and rotate: the main camera for 0, or the object named "Cam_"
		// plus targetObj for 1 (3 gives Cam_3). For -1 or any other value the previous target is
		// kept.
		switch(m_Enable)
		{
		case -1:   //不使用新镜头
			break;
		case 0:    //不移动只改角度
			m_camera.transform.eulerAngles = Camera.main.transform.eulerAngles ;
			m_TarGameObject = Camera.main.transform.gameObject;
			break;
		case 1:    //到新地点并使用新角度
			m_TarGameObject = GameObject.Find("Cam_"+m_targetObj);
			// A missing object only logs a warning, and the delayed move and rotate steps then
			// skip because the target is null.
			if(m_TarGameObject == null)
			{
				Logger.LogWarning("get Cam_ failed !");
			}
			break;
		}
	}

	/// <summary>
	/// Must run before PlayAction, which relies on the fields loaded here. For -1 it returns before
	/// touching the field of view or the camera's enabled state.
	/// </summary>
	public void InitCamera(int _ID)
	{
        LoadCameraConfig(_ID);
		switch(m_Enable)
		{
		case -1:   //不使用新镜头
			Logger.LogWarning("DisAble !");
			return;
		case 0:    //不移动只改角度
			m_camera.transform.eulerAngles = Camera.main.transform.eulerAngles ;
			
			break;
		case 1:    //到新地点并使用新角度
			
			break;
		}
		//设置目标视野
		m_camera.fieldOfView = m_TargetFOV;
        
		// The camera stays off until PlayAction.
		m_camera.enabled = false;
		
		// The mask image is hidden only when both fade times are negative; a fade time of 0 keeps
		// it shown.
		if(m_FadeIn<0 && m_FadeOut<0)
		{
			//不启用遮罩
			m_backImage.enabled = false;
		}
	}
	
	//镜头无效
	void Disablecamera()
	{
		m_camera.enabled = false;
		m_CameraActionOver = true;
	}

	/// <summary>
	/// For -1 nothing starts and m_CameraActionOver keeps its current value.
	/// </summary>
	public void PlayAction()
	{
		switch(m_Enable)
		{
		case -1:   //不使用新镜头
			Logger.LogWarning("DisAble !");
			return;
		case 0:    //不移动只改角度
			break;
		case 1:    //到新地点并使用新角度
			break;
		}
		
		// With disenableTime 3 the flag stays false for three seconds, then Disablecamera turns
		// the camera off and sets the flag. With 0 or less the flag is true at once and the camera
		// stays on.
		if(m_disenableTime>0)
		{
			//播放该摄像机后，在一定时间后将摄像机取消
			m_CameraActionOver = false;
            TimerUtil.In(m_disenableTime, Disablecamera);
		}
        else
        {
            m_CameraActionOver = true;
        }
		m_camera.enabled = true;

        // The three steps are timed independently: moveDelay 1 with rotateDelay 0 starts the
        // rotation one second before the move.
        TimerUtil.In(m_moveDelay, DelayMoveAction);
        TimerUtil.In(m_rotateDelay, DelayRotateAction);
        TimerUtil.In(m_ChangeDelay, DelayFovAction);
	}

    void DelayMoveAction()
    {
        if (m_TarGameObject == null)
        {
            return;
        }
        MoveToTarget(m_TarGameObject.transform.position, m_moveType, m_moveSpeed);
    }
    void DelayRotateAction()
    {
        if (m_TarGameObject == null)
        {
            return;
        }
        RotateToTarget(m_TarGameObject.transform, m_rotateType, m_rotateSpeed);
    }
    void DelayFovAction()
    {
        FovToTarget(m_TargetFOV, m_ChangeType, m_ChangeTime);
    }

	/// <summary>
	/// Type 1 eases in a coroutine, type 2 jumps, and 0 or any other value does nothing. Each
	/// type-1 call starts a new coroutine without stopping an earlier one.
	/// </summary>
	public void MoveToTarget(Vector3 _target, int _type, float _speed = 0)
	{
		switch(_type)
		{
		case 0:
			break;
		case 1:
			StartCoroutine(MoveCamera(_target, _speed));
			break;
		case 2:
			m_camera.transform.position = _target;
			break;
		}
	}
	private IEnumerator MoveCamera(Vector3 _targetPosition, float _speed)
	{
		// With a speed of 0 the lerp factor is 0, so the camera stays put and the loop keeps
		// running.
		while(Vector3.Distance(_targetPosition, m_camera.transform.position) > 0.05f)
		{
			// Eases in by covering deltaTime * _speed of the remaining gap each frame, e.g. 0.016 *
			// 5 = 8%, and stops within 0.05 units.
			m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, _targetPosition, Time.deltaTime * _speed);
			yield return null;
		}
	}
	
	public void RotateToTarget(Transform _target, int _type, float _speed = 0)
	{
		switch(_type)
		{
		case 0:
			break;
		case 1:
			// A running rotation is stopped before a new one starts, so one rotation coroutine at
			// a time drives the camera.
			if (m_rotateRoutine != null)
			{
				StopCoroutine(m_rotateRoutine);
			}
			m_rotateRoutine = StartCoroutine(RotateCamera(_target, _speed));
			break;
		case 2:
			// Type 2 copies the target's angles once and does not follow later changes.
			m_camera.transform.eulerAngles = _target.eulerAngles;
			break;
		}
	}
	/// <summary>
	/// The target's rotation is read every frame, so a turning target is followed until the camera
	/// is within the threshold.
	/// </summary>
	private IEnumerator RotateCamera(Transform _target, float _speed)
	{
		while(Quaternion.Angle(m_camera.transform.rotation, _target.rotation) > 1.0f)
		{
			// Same easing for rotation; ends once the angle between the two is within 1 degree.
			m_camera.transform.rotation = Quaternion.Lerp(m_camera.transform.rotation, _target.rotation, Time.deltaTime *_speed );
			yield return null;
		}
	}
	
	/// <summary>
	/// Alpha starts at 0 and keeps its value between fades, so each fade continues from where the
	/// last one stopped.
	/// </summary>
	public void CameraFadeIn()
	{
		m_FadeDir = 1;
		StartCoroutine(FadeCamera(1.0f));
	}

	public void CameraFadeOut()
	{
		m_FadeDir = -1;
		StartCoroutine(FadeCamera(0.0f));
	}
	
	private IEnumerator FadeCamera(float _target)
	{
        // Alpha steps 0.1 per frame, regardless of frame time or the fade fields, and stops once
        // within half a step of the target.
        while (Mathf.Abs(m_curFadeAlpha - _target) > 0.05f)
		{
			// The colour is re-read from GUI.color each frame, so the fade supplies only the
			// alpha.
			m_color = GUI.color;
			// A fade from 0 to 1 takes ten frames: 0.1, 0.2 and so on, stopping within 0.05 of 1.
			m_curFadeAlpha += m_FadeDir * 0.1f;
			m_color.a = m_curFadeAlpha;
            m_backImage.color = m_color;
			yield return null;
		}
	}
	
	/// <summary>
	/// Min and Max are the start and target values in ascending order; they bound the type-1 change
	/// and set the size of its rate.
	/// </summary>
	private void FovToTarget(float _TargetFOV, int _ChangeType, float _ChangeTime = 0)
	{
		float Min, Max;
		float speed = 1;
		if(_TargetFOV>m_camera.fieldOfView)
		{
			Max = _TargetFOV;
			Min = m_camera.fieldOfView;
		}
		else
		{
			Max = m_camera.fieldOfView;
			Min = _TargetFOV;
			speed = -1;
		}
		
		// Signed rate per second, e.g. 60 to 40 in 2 seconds gives -10.
		speed *= (Max - Min)/_ChangeTime;
		// Type 2 jumps; 0 or any other value does nothing. A ChangeTime of 0 makes the rate
		// infinite or NaN, but the type-1 loop then runs no steps and only the final assignment
		// applies.
		switch(_ChangeType)
		{
		case 0:
			break;
		case 1:
			StartCoroutine(CameraMoveFov(_TargetFOV, speed, _ChangeTime, Min, Max,0));
			break;
		case 2:
			m_camera.fieldOfView = _TargetFOV;
			break;
		}
	}
	
	/// <summary>
	/// Adds rate times frame time for _time seconds, clamped to [_down, _up] so the last frame
	/// cannot overshoot, then sets the exact target.
	/// </summary>
	private IEnumerator CameraMoveFov(float _targetFov,float _speed, float _time, float _down, float _up, float _delay)
	{
		float fov = m_camera.fieldOfView;
		// The wait applies only when the view narrows. FovToTarget passes a delay of 0, so in
		// practice there is no wait.
		if(fov > _targetFov)
		{
			float delay = _delay;
			while(delay > 0)
			{
				delay -= Time.deltaTime;
				yield return null;
			}
		}
		float timeLeft = _time;
		while(timeLeft > 0)
		{
			timeLeft -= Time.deltaTime;
			fov += _speed * Time.deltaTime;
			fov = Mathf.Clamp(fov, _down, _up);
			m_camera.fieldOfView = fov;
			yield return null;
		}
		m_camera.fieldOfView = _targetFov;
	}
}
