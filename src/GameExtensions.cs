/*
 * Forwards a vibration pattern and index to the Android Java plugin's instance, looked up by the
 * given object name; on any other platform only the first log line runs.
 */
using UnityEngine;

public class GameExtensions : MonoBehaviour {


	public static void SetVibratorAndroid(string objName, long[] ls, int index = -1)
	{
		Debug.LogError("~~~~~~~~~~~~~SetVibratorAndroid 1110");
		if(Application.platform == RuntimePlatform.Android)
		{
			Debug.LogError("~~~~~~~~~~~~~SetVibratorAndroid 1111");
			AndroidJavaClass jc = new AndroidJavaClass("zalvivia.com.gameextensions.UnityGameExtensions");
			jc.CallStatic<AndroidJavaObject>("GetInstance",objName).Call("SetVibrator",ls, index);
			return;
		}
	}
}
