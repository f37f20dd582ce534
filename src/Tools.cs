/*
 * Helpers for the -1 sentinel, for number-to-text formatting and for scaling a background against
 * a 1280 by 720 reference.
 */
using UnityEngine;
using System;

public static class Tools {

	public const int m_none = -1;
	public const float m_width = 1280;
	public const float m_height = 720;
	
	public static int getEffectiveValue(int value)
	{
		return (value == m_none)? 0 : value;
	}

	/// <summary>
	/// Goes through decimal to drop trailing zeros: 0.25f becomes 25.00, then "25", then "25%".
	/// </summary>
	public static  string getPercentToFloat(float value)
	{
		string s = (Convert.ToDecimal(value) * 100).ToString();
		return (s.Contains(".") ? s.TrimEnd('0').TrimEnd('.') : s) +"%";
	}
	public static  string GetTwoValueAdd(float arg0,float arg1)
	{
		string s = (Convert.ToDecimal(arg0) + Convert.ToDecimal(arg1)).ToString();
		return s.Contains(".") ? s.TrimEnd('0').TrimEnd('.') : s;
	}

	/// <summary>
	/// Uses the larger ratio so the background covers the screen: at 1920 by 1200 the ratios are
	/// 1.5 and 1.67, so 1.67 is used.
	/// </summary>
	public static void setFitBGScale(Transform bg)
	{
		float scaleX = Screen.width / m_width;
		float scaleY = Screen.height / m_height;
		if(scaleX  > scaleY)
		{		//纵向拉伸
			bg.localScale = new Vector3(scaleX,scaleX,scaleX);
		}
		else
		{		//横向拉伸
			bg.localScale = new Vector3(scaleY,scaleY,scaleY);
		}
	}
}
