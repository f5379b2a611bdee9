/*
 * Static UI helpers: string key names, font sizes derived from screen width, text trimming and a
 * minutes:seconds timer format.
 */
using UnityEngine;
using System;

public class HelperFunctions : MonoBehaviour {
	
	public static string playerFilenameKey = "PlayerFilename";
	public static string ballFilenameKey = "BallFilename";
	public static string playerSelectedKey = "PlayerSelected";
	public static string ballSelectedKey = "BallSelected";
	
	/// <summary>
	/// Integer division of Screen.width, so a 1920-pixel screen gives 38 here and 192 from
	/// fontSize50.
	/// </summary>
	public static int fontSize10() {
		return Screen.width/50;
	}
			
	public static int fontSize20() {
		return Screen.width/40;
	}
	
	public static int fontSize30() {
		return Screen.width/30;
	}
		
	public static int fontSize40() {
		return Screen.width/20;
	}
				
	public static int fontSize50() {
		return Screen.width/10;
	}
	
	public static string TrimText(string text, int maxLen) {
		if (text.Length > maxLen) {
	    text = text.Substring(0, maxLen);
		}
		return text;
	}
	
	/// <summary>
	/// Below 1000 px wide a smaller divisor is used, e.g. 800 gives 26 while 1200 gives 30, so text
	/// stays relatively larger on narrow screens.
	/// </summary>
	public static int TextSize() {
		if(Screen.width < 1000) {
			return Screen.width/30;
		} else {
			return Screen.width/40;
		}
	}
	
	public static int TextSizeLarger() {
		if(Screen.width < 1000) {
			return Screen.width/18;
		} else {
			return Screen.width/26;
		}
	}
	
	public static int TextSizeLargerStill() {
		if(Screen.width < 1000) {
			return Screen.width/8;
		} else {
			return Screen.width/16;
		}
	}	
	
	public static void Set_QualityLevel() {
	}
	
	/// <summary>
	/// Builds minutes:seconds from the TimeSpan components and pads seconds under ten, e.g. 1 min 5
	/// s gives "1:05" and 7 s gives "0:07". A zero or negative span gives "0:00".
	/// </summary>
	public static string FormatTime(TimeSpan diff) {
	
		string result =  diff.Minutes +":"+ diff.Seconds;
		if(diff.Minutes == 0 && diff.Seconds < 10) {
			result = "0:0" + diff.Seconds.ToString();
		} else if(diff.Minutes > 0 && diff.Seconds < 10) {
			result = diff.Minutes +":"+ "0" + diff.Seconds;
		}
		
		if(diff.TotalSeconds <= 0) {
			result = "0:00";
		}
		
		return result;
	}
}
