//------------------------------------------------------------------------------------
//
//	gm__1.cs
//  	Custom classes
//
//	2018/1/19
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
public delegate void gm_keydown_Action();

/// <summary>
/// Parameterless callback that gmst_keydownX and gmst_keydown in gm__1 and gm__2 run when the X key
/// is held.
/// </summary>
public delegate void gm_keydown_Handler();



//------------------------------------------------------------
public class gm__1 : MonoBehaviour {

	/// <summary>
	/// Only stores the given behaviour; every helper below is static and can be called without any
	/// instance.
	/// </summary>
	public gm__1(MonoBehaviour theMonoBehaviour)
	{
		sbMonoBehaviour = theMonoBehaviour;
	}
	//------------------------------------------------------------
	private MonoBehaviour sbMonoBehaviour;

	//--------------gmst_getThePath-------------------
	public static string gmst_getThePath(GameObject theGameObject)
	{
		// Builds a path from the root down, e.g. "Label" under "Panel" under "Canvas" gives
		// "Canvas/Panel/Label"; if the object has a Text, "----Text->" plus its text is appended,
		// as in "Canvas/Panel/Label----Text->Hello".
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
		// Walks up one parent per call, prepending its name and a slash, and stops at a root whose
		// parent is null; the recursion depth equals the object's nesting depth.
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
		// No cooldown here: if called each frame, the handler runs on every frame that X stays
		// held.
		if (Input.GetKey(KeyCode.X))
		{
			temp ();
		}		
	}

	//-----------------------------------
	private static float theConTime=1f;
	/// <summary>
	/// theConTime is a static cooldown in seconds shared by every caller of this method in gm__1;
	/// it starts at 1, so keys are ignored for about the first second of calls.
	/// </summary>
	public static void gmst_keydown(gm_keydown_Handler temp)
	{
		// Subtracts the frame time, so the countdown is in seconds only if this is called once per
		// frame; while no key is held it keeps falling below zero, and the next press reacts at
		// once.
		theConTime = theConTime - Time.deltaTime;
		if (theConTime < 0)
		{

			// Once the countdown has passed zero, each of D, P, S and X restarts it at 10 seconds,
			// and D and S do nothing else; the checks are separate ifs, so keys held in the same
			// frame all act, e.g. P and X both dump the paths and run the handler.
			if(Input.GetKey (KeyCode.D))
			{
				theConTime=10f;
			}
			if(Input.GetKey (KeyCode.P))
			{
				theConTime=10f;
				// P prints every GameObject path through gmst_showAllPath.
				gmst_showAllPath();
			}
			if(Input.GetKey (KeyCode.S))
			{
				theConTime=10f;
			}
			if(Input.GetKey (KeyCode.X))
			{
				theConTime=10f;
				// X runs the caller's handler; e.g. if X is pressed when the countdown reaches
				// zero at 3 s, the next reaction comes no sooner than 13 s.
				temp ();
			}

		}		
	}


	public static void gmst_showAllPath()
	{
		string returnPath="";
		int index = 0;


		// FindObjectsOfTypeAll also returns inactive objects, so hidden UI is listed too; each
		// line carries a running index starting at 0.
		foreach (GameObject obj in UnityEngine.Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[])
		{
			MonoBehaviour.print(index + "==gmst_showAllPath==>" + gmst_getThePath (obj));
			index=index+1;

		}

		// returnPath is still empty here, so this logs only the arrow after the list.
		Debug.Log ("-->" + returnPath);

	}

	public static void gmst_getGameObjectScript(GameObject the_gameObject)
	{
		// A null object logs a failure and returns; otherwise every component, Transform included,
		// is logged one per line.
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
		// A null parent means a scene-wide GameObject.Find by name, which only finds active
		// objects; otherwise transform.Find searches below theGameObj and accepts a slash path
		// such as "Panel/Label".
		if (theGameObj == null)
		{
			Debug.Log("gMi_findChangeText-->willFindThe-->" + theStringObj);

			GameObject go = GameObject.Find(theStringObj);
			// A missing object or missing Text logs a failure and returns before the text is
			// touched.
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


		// Modes 1 to 9 pick a cell of the 3x3 anchor grid row by row: 1-3 upper, 4-6 middle, 7-9
		// lower, each left, center, right, so mode 5 is MiddleCenter; 0 or any other value keeps
		// the current alignment.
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
	/// Reaches the running activity through UnityPlayer's static currentActivity field and calls
	/// the named Java method on it, with no argument when msg is null and with msg otherwise; the
	/// using blocks release both Java references, and exceptions go to the caller.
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

		// Passing true includes inactive children, and the object itself is in the list, so its
		// own Text is counted too.
		foreach (Transform t in the_gameObject.GetComponentsInChildren<Transform> (true))
		{
			if (t.gameObject.GetComponent<Text> ()!=null) {				
				Debug.Log ("Lz_Ugui_gm_      --FatherName:" + the_gameObject.name + "          ChildName:" + t.name + "      Text:" + t.gameObject.GetComponent<Text> ().text);
				i++;
			} 
		}

		// i counts the Text objects found; zero gets the not-found message, and any other count is
		// reported.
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
	/// A non-null msg goes to the activity's u3dToJava_msg, and a null msg calls u3dToJava_exit
	/// with no argument; the callback object and method names are only written into the log, not
	/// sent to Java.
	/// </summary>
	public static void lz_gmst_SendMessageToJava(string msg, string CallBackObjName, string CallBackMethodName)
	{
		try
		{
			if (msg != null)
			{
				gmst_sendMsgToAndroid("u3dToJava_msg",msg);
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
			// Any exception is caught and logged: one whose text mentions UnityPlayerActivity gets
			// a short failure line, and others are logged in full.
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
