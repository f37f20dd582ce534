/*
 * Loads build scene index 1 two seconds after Start runs.
 */
using UnityEngine;

public class StartScenes : MonoBehaviour
{
	void Start()
	{
		Invoke("appScens", 2);
	}

	void appScens()  		
	{
		Application.LoadLevel (1);
	}
}
