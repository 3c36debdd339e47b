/*
 * Static Unity debugging helpers that build slash-separated hierarchy paths for GameObjects, log
 * objects, components or Text labels, set a Text label's content and alignment, and call a method
 * on the current Android activity. gmst_keydown is polled once per frame and counts down a shared
 * static timer. Once the timer has run out, it reacts to keys: P dumps every object's path through
 * gmst_showAllPath, which builds each line with gmst_getThePath.
 */
using UnityEngine;
using UnityEngine.UI;

namespace bradaTia {
    public class gm : MonoBehaviour {
        MonoBehaviour sbMonoBehaviour;
        public gm(MonoBehaviour theMonoBehaviour) {
            sbMonoBehaviour = theMonoBehaviour;
        }

        //获得物体完整路径
        public static string gmst_getThePath(GameObject theGameObject) {
            // The recursion starts from the object's own name, so "Btn" under "Panel" under
            // "Canvas" yields "Canvas/Panel/Btn".
            string returnPath = gmst_getThePath_temp(theGameObject, theGameObject.name);

            // If the object carries a Text, its string is appended, e.g.
            // "Canvas/Panel/Btn----Text->OK".
            Text label = theGameObject.GetComponent<Text>();
            if (label != null) {
                returnPath += "----Text->" + label.text;
            }

            return returnPath;
        }
        /// <summary>
        /// Each call prepends one ancestor's name and recurses until a root with no parent is
        /// reached, so the recursion depth equals the hierarchy depth.
        /// </summary>
        static string gmst_getThePath_temp(GameObject theGameObject, string returnPath) {
            Transform parent = theGameObject.transform.parent;
            if (parent != null) {
                returnPath = parent.name + "/" + returnPath;
                returnPath = gmst_getThePath_temp(parent.gameObject, returnPath);
            }
            return returnPath;
        }


        //键盘实时检测事件
        public static void gmst_keydownX(gm_keydown_Action temp) {
            // GetKey is true on every frame the key is held, so temp runs once per frame while X
            // is down, with no delay.
            if (Input.GetKey(KeyCode.X)) {
                temp();
            }
        }

        /// <summary>
        /// This countdown is shared by every caller. Starting at 1 second, it makes keys ignored
        /// for roughly the first second of calls.
        /// </summary>
        static float theConTime = 1.0f;
        public static void gmst_keydown(gm_keydown_Action temp) {
            // The timer keeps dropping below zero until a key resets it. D, P, S and X each set a
            // 10-second cooldown, so holding P dumps the paths once rather than every frame. D and
            // S only start the cooldown.
            theConTime -= Time.deltaTime;
            if (theConTime < 0) {
                if (Input.GetKey(KeyCode.D)) {
                    theConTime = 10;
                }

                if (Input.GetKey(KeyCode.P)) {
                    theConTime = 10;
                    gmst_showAllPath();

                }
                if (Input.GetKey(KeyCode.S)) {
                    theConTime = 10;
                }
                if (Input.GetKey(KeyCode.X)) {
                    theConTime = 10;
                    temp();
                }
            }
        }
        static public void gmst_showAllPath() {
            // FindObjectsOfTypeAll also returns inactive objects and loaded assets that are not in
            // any scene, so the dump can be long.
            GameObject[] allObjects = Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[];

            string getJson = "";
            int index = 0;
            foreach (var o in allObjects) {
                // index numbers each log line in the order the objects were returned.
                print(index + "==gmst_showAllPath==>" + gmst_getThePath(o));
                index++;

            }
            Debug.Log("-->" + getJson);
        }
        //获取物体身上的脚本
        public static void gmst_getGameObjectScript(GameObject the_gameObject) {
            if (the_gameObject == null) {
                Debug.Log("Ugui_gm_getGameObjectScript-->fail-->no GameOBJ-->");
                return;
            }
            // The list includes the Transform itself, so any non-null object logs at least one
            // line.
            Component[] components = the_gameObject.transform.GetComponents<Component>();
            for (var i = 0; i < components.Length; i++) Debug.Log("Ugui_getGameObjectScript-->" + components[i]);
        }

        public static void gmst_findChangeText2(GameObject theGameObj, string theStringObj, string theText, int mode = 0) {
            Text theGameObjectText;
            // With no parent given, GameObject.Find searches the whole scene and finds only active
            // objects. Otherwise transform.Find searches below theGameObj, and theStringObj may be
            // a "child/grandchild" path. A missing object or missing Text logs a message and
            // returns without changing anything.
            if (theGameObj == null) {
                Debug.Log("gMi_findChangeText-->willFindThe-->" + theStringObj);
                GameObject go = GameObject.Find(theStringObj);
                if (go != null) {
                    theGameObjectText = go.GetComponent<Text>();
                    if (theGameObjectText == null) {
                        Debug.Log("gMi_findChangeText-->fail-->no Text-->" + theStringObj);
                        return;
                    }
                } else {
                    Debug.Log("gMi_findChangeText-->fail-->no GameOBJ-->" + theStringObj);
                    return;
                }
            } else {
                Debug.Log("gMi_findChangeText-->transform.Find-->willFindThe-->" + theStringObj);
                Transform found = theGameObj.transform.Find(theStringObj);
                if (found != null) {
                    theGameObjectText = found.gameObject.GetComponent<Text>();
                    if (theGameObjectText == null) {
                        Debug.Log("gMi_findChangeText-->fail-->no Text-->" + theStringObj);
                        return;
                    }
                } else {
                    Debug.Log("gMi_findChangeText-->fail-->no GameOBJ-->" + theStringObj);
                    return;
                }
            }
            theGameObjectText.text = theText;
            // Mode 0, or any value outside 1-9, leaves the alignment as it is. Values 1-9 walk the
            // anchor grid row by row from the upper left, so 5 means MiddleCenter.
            switch (mode) {
                case 0: break;
                case 1: theGameObjectText.alignment = TextAnchor.UpperLeft; break;
                case 2: theGameObjectText.alignment = TextAnchor.UpperCenter; break;
                case 3: theGameObjectText.alignment = TextAnchor.UpperRight; break;
                case 4: theGameObjectText.alignment = TextAnchor.MiddleLeft; break;
                case 5: theGameObjectText.alignment = TextAnchor.MiddleCenter; break;
                case 6: theGameObjectText.alignment = TextAnchor.MiddleRight; break;
                case 7: theGameObjectText.alignment = TextAnchor.LowerLeft; break;
                case 8: theGameObjectText.alignment = TextAnchor.LowerCenter; break;
                case 9: theGameObjectText.alignment = TextAnchor.LowerRight; break;
            }
        }

        public static void gmst_sendMsgToAndroid(string methodName, string msg = null) {
            Debug.Log("SendMsgToAndroid " + methodName + " and msg is " + msg);
            // Unity's Java bridge fetches UnityPlayer.currentActivity and invokes methodName on
            // it. The using blocks dispose both Java references. A null msg calls the method with
            // no arguments; otherwise it passes the single string.
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {

                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                    if (msg == null) {
                        jo.Call(methodName);
                    } else {
                        jo.Call(methodName, msg);
                    }
                }
            }
        }

        public static void lz_gmst_GetTextFromChild(GameObject the_gameObject) {
            int textCount = 0;
            // Passing true includes inactive children. The list also contains the object itself,
            // so its own Text is logged and counted too.
            Transform[] children = the_gameObject.GetComponentsInChildren<Transform>(true);
            foreach (Transform child in children) {
                if (child.gameObject.GetComponent<Text>() != null) {
                    Debug.Log("Lz_Ugui_gm_      --FatherName:" + the_gameObject.name +
                        "          ChildName:" + child.name +
                        "      Text:" + child.gameObject.GetComponent<Text>().text
                    );
                    textCount++;
                }
            }
            // textCount counts only objects that carry a Text, so 0 means no label anywhere in the
            // subtree.
            if (textCount == 0) {
                Debug.Log("Lz_Ugui_gm_GetTextFromChild  Sorry I Can't Find Text with this GameObj");
            } else {
                Debug.Log("Lz_Ugui_gm_GetTextFromChild  Query completed, " + textCount.ToString() + " locations found");
            }
        }
    }
}
