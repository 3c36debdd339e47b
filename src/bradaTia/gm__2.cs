//------------------------------------------------------------------------------------
//
//	gm__2.cs
//  	Custom classes
//
//	2018/3/10
//
//------------------------------------------------------------------------------------
using bradaTia;

using System.Collections.Generic;		// Add this line
using System.IO;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;


namespace bradaTia
{
//------------------------------------------------------------
public class gm__2 : MonoBehaviour {

	/// <summary>
	/// Keeps the given behaviour in sbMonoBehaviour; the static methods that follow need no
	/// instance.
	/// </summary>
	public gm__2(MonoBehaviour theMonoBehaviour)
	{
		sbMonoBehaviour = theMonoBehaviour;
	}
	//------------------------------------------------------------
	private MonoBehaviour sbMonoBehaviour;

	//--------------gmst_getThePath-------------------
	public static string gmst_getThePath(GameObject theGameObject)
	{
		// Returns the hierarchy path from the root down, such as "Canvas/Panel/Label", plus
		// "----Text->" and the label text when the object itself has a Text component.
		string returnPath;
		returnPath = theGameObject.name;
		returnPath = gmst_getThePath_temp (theGameObject, returnPath);
		Text label = theGameObject.GetComponent<Text>();
		if (label != null) {
			returnPath = returnPath + "----Text->" + label.text;
		}

		return returnPath;
	}
	//-----------------------------------
	private static string gmst_getThePath_temp(GameObject theGameObject,string returnPath)
	{
		// Recursive step: prepends the parent's name and a slash, then repeats from that parent
		// until one has no parent.
		Transform parent = theGameObject.transform.parent;
		if (parent != null) {
			returnPath = parent.name + "/" + returnPath;
			returnPath = gmst_getThePath_temp (parent.gameObject, returnPath);
		}
		return returnPath;
	}

		//-----------------------------------
	public static void gmst_keydownX(gm_keydown_Handler temp)
	{
		// Checks X with no delay, so a per-frame caller runs the handler every frame while the key
		// is down.
		if (Input.GetKey(KeyCode.X))
		{
			temp ();
		}		
	}

	//-----------------------------------
	private static float theConTime=1f;
	/// <summary>
	/// gm__2 has its own static theConTime, separate from gm__1's, so the two classes count down
	/// independently; each starts with a one-second wait.
	/// </summary>
	public static void gmst_keydown(gm_keydown_Handler temp)
	{
		// Counts down by frame time, so one call per frame gives seconds; with no key held it
		// sinks below zero, and the next key press acts immediately.
		theConTime = theConTime - Time.deltaTime;
		if (theConTime < 0)
		{

			// After expiry, holding D, P, S or X sets a 10-second wait; since these are
			// independent ifs, several keys held in one frame each take effect.
			if(Input.GetKey (KeyCode.D))
			{
				theConTime=10f;
			}
			if(Input.GetKey (KeyCode.P))
			{
				theConTime=10f;
				// P logs the path of every GameObject.
				gmst_showAllPath();
			}
			if(Input.GetKey (KeyCode.S))
			{
				theConTime=10f;
			}
			if(Input.GetKey (KeyCode.X))
			{
				theConTime=10f;
				// X invokes the handler; e.g. if it fires at 2 s, the next key action is possible
				// from about 12 s.
				temp ();
			}

		}		
	}


	public static void gmst_showAllPath()
	{
		string returnPath="";
		int index = 0;


		// Inactive objects are included by FindObjectsOfTypeAll, and the lines are numbered from
		// 0.
		foreach (GameObject obj in UnityEngine.Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[])
		{
			MonoBehaviour.print(index + "==gmst_showAllPath==>" + gmst_getThePath (obj));
			index=index+1;

		}

		// returnPath stays "", so only the arrow is printed after the listing.
		Debug.Log ("-->" + returnPath);

	}

	public static void gmst_getGameObjectScript(GameObject the_gameObject)
	{
		// With a null object only the failure message is logged; otherwise each attached
		// component, Transform among them, gets its own log line.
		if (the_gameObject == null)
		{
			Debug.Log("Ugui_gm_getGameObjectScript-->fail-->no GameOBJ-->");
			return ;
		}	
		var components = the_gameObject.transform.GetComponents<Component>();		

		foreach (var component in components)
		{
			Debug.Log("Ugui_getGameObjectScript-->" + component);
		}

	}



	public static void gmst_findChangeText2(GameObject theGameObj,string theStringObj,string theText,int mode = 0)
	{

		Text label;
		// Without a parent the name is looked up scene-wide with GameObject.Find, which finds
		// active objects only; with one, transform.Find looks below it and can take a path like
		// "Panel/Label".
		if (theGameObj == null)
		{
			Debug.Log("gMi_findChangeText-->willFindThe-->" + theStringObj);

			GameObject go = GameObject.Find(theStringObj);
			// For a missing object or missing Text, this logs and returns, leaving all text as it
			// was.
			if (go == null)
			{
				Debug.Log("gMi_findChangeText-->fail-->no GameOBJ-->" + theStringObj);
				return ;
			}
			label = go.GetComponent<Text>();
			if (label == null)
			{
				Debug.Log("gMi_findChangeText-->fail-->no Text-->" + theStringObj);
				return ;
			}		
		}
		else
		{
			Debug.Log("gMi_findChangeText-->transform.Find-->willFindThe-->" + theStringObj);

			Transform found = theGameObj.transform.Find(theStringObj);
			if (found == null)
			{
				Debug.Log("gMi_findChangeText-->fail-->no GameOBJ-->" + theStringObj);
				return ;
			}	

			label = found.gameObject.GetComponent<Text>();	
			if (label == null)
			{
				Debug.Log("gMi_findChangeText-->fail-->no Text-->" + theStringObj);
				return ;
			}		
		}


		label.text = theText;


		// Modes 1 to 9 map row by row onto upper, middle and lower, each left, center and right,
		// e.g. mode 7 is LowerLeft; 0 and values outside 1 to 9 leave the alignment alone.
		switch (mode)
		{
		case 0:
			break;
		case 1:
			label.alignment = TextAnchor.UpperLeft;
			break;
		case 2:
			label.alignment = TextAnchor.UpperCenter;
			break;
		case 3:
			label.alignment = TextAnchor.UpperRight;
			break;
		case 4:
			label.alignment = TextAnchor.MiddleLeft;
			break;
		case 5:
			label.alignment = TextAnchor.MiddleCenter;
			break;
		case 6:
			label.alignment = TextAnchor.MiddleRight;
			break;
		case 7:
			label.alignment = TextAnchor.LowerLeft;
			break;
		case 8:
			label.alignment = TextAnchor.LowerCenter;
			break;
		case 9:
			label.alignment = TextAnchor.LowerRight;
			break;
		}

	}


	/// <summary>
	/// Gets currentActivity from the UnityPlayer class and calls methodName on it, passing msg only
	/// when it is not null; both Java handles are disposed on leaving the using blocks, and
	/// exceptions are not caught here.
	/// </summary>
	public static void gmst_sendMsgToAndroid(string methodName, string msg = null)
	{

		Debug.Log("SendMsgToAndroid " + methodName + " and msg is " + msg);
		using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				if (msg == null) {
					obj_Activity.Call (methodName);
				} else {
					obj_Activity.Call (methodName, msg);
				}
			}
		}
	}		



	public static void lz_gmst_GetTextFromChild(GameObject the_gameObject)
	{
		int i = 0;

		// true adds inactive children; the list also holds the_gameObject itself, so its own Text
		// counts.
		foreach (Transform t in the_gameObject.GetComponentsInChildren<Transform> (true))
		{
			if (t.gameObject.GetComponent<Text> ()!=null) {				
				Debug.Log ("Lz_Ugui_gm_      --FatherName:" + the_gameObject.name + "          ChildName:" + t.name + "      Text:" + t.gameObject.GetComponent<Text> ().text);
				i++;
			} 
		}

		// Reports either that no Text was found or how many were.
		if (i == 0)
		{
			Debug.Log("Lz_Ugui_gm_GetTextFromChild  Sorry I Can\'t Find Text with this GameObj" );
			return ;       
		}
		else
		{
			Debug.Log ("Lz_Ugui_gm_GetTextFromChild  Query completed, " + i.ToString () + " locations found");
			return ;
		}

	}


	/// <summary>
	/// Chooses u3dToJava_msg with msg, or u3dToJava_exit with no argument when msg is null;
	/// CallBackObjName and CallBackMethodName appear only in the log text.
	/// </summary>
	public static void lz_gmst_SendMessageToJava(string msg, string CallBackObjName, string CallBackMethodName)
	{
		try
		{
			if (msg != null)
			{
				gmst_sendMsgToAndroid("u3dToJava_msg",msg);
				// This log runs only if the call above did not throw.
				Debug.Log("SendMsg_msg " + msg + " Your CallBack Path is:(\"" + CallBackObjName + "\",\"" + CallBackMethodName + "\"");
			}
			else
			{
				gmst_sendMsgToAndroid("u3dToJava_exit");
				Debug.Log("SendMsg_exit " + msg + " Your CallBack Path is:(\"" + CallBackObjName + "\",\"" + CallBackMethodName + "\"");
			}
		}
		catch (Exception e)
		{
			// Exceptions are swallowed: a message mentioning UnityPlayerActivity gives a short
			// failure line, and anything else is logged with the full exception.
			if (e.ToString().Contains("UnityPlayerActivity"))
			{
				Debug.Log("SendMsg_Fail  " + msg + "  Your CallBack Path is:(\"" + CallBackObjName + "\",\"" + CallBackMethodName + "\"");
			}
			else
			{
				Debug.Log("gmst_sendMsgToAndroid=" + msg + "=" + e);
			}
		}


	}




}

}
