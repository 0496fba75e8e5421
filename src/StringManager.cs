/*
 * Holds a fixed table of UI strings, each key mapping to a Chinese and an English text. The column
 * is picked once in Awake from the system language. GetStrByKey is static and reads that shared
 * state, so it works only after a StringManager has run Awake. An unknown key throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class StringManager : MonoBehaviour
{
    private static Dictionary<string, string[]> strDic = null;
    // 0 中文 1英文
    private static int languageMode = 0;

    void Awake()
    {
        InitAllStr();
        Debug.Log(Application.systemLanguage);
		// Only Simplified Chinese selects column 0; every other language, including Traditional
		// Chinese, gets English in column 1.
		if(Application.systemLanguage.ToString() == "ChineseSimplified")
        {
            languageMode = 0;
        }
        else
        {
            languageMode = 1;
        }
    }

    // Use this for initialization
    void Start ()
    {

    }
	
    void InitAllStr()
    {
        // A fresh dictionary is built on each Awake. Within it each key must be unique, because
        // Add throws on a repeat.
        strDic = new Dictionary<string, string[]>();

        string[] strArray = new string[] { "触屏模式", "Touch Mode" };
        strDic.Add("TouchMode", strArray);
        strArray = new string[] { "陀螺仪模式", "Gyroscope Mode" };
        strDic.Add("GyroMode", strArray);
        strArray = new string[] { "VR模式", "VR Mode" };
        strDic.Add("VRMode", strArray);

        strArray = new string[] { "进入编辑模式", "Edit Mode" };
        strDic.Add("EditMode", strArray);
        strArray = new string[] { "进入编辑模式\n(观看广告)", "Edit Mode\n(Watch Ads)" };
        strDic.Add("EditModeAds", strArray);

        strArray = new string[] { "退出编辑模式", "Exit Edit Mode" };
        strDic.Add("ExitEditMode", strArray);

        strArray = new string[] { "去掉广告", "Remove Ads" };
        strDic.Add("RemoveAds", strArray);

        strArray = new string[] { "跳过当前步骤", "Next Step" };
        strDic.Add("NextStep", strArray);

        strArray = new string[] { "直接解锁当前星座", "Unlock current constellation" };
        strDic.Add("UnlockCurrent", strArray);

        strArray = new string[] { "恢复购买", "Restore Purchase" };
        strDic.Add("Restore", strArray);

        strArray = new string[] { "请输入内容", "Please input the text" };
        strDic.Add("PlaceHolder", strArray);
    }

    public static string GetStrByKey(string strKey)
    {
        // For example, GetStrByKey("Restore") returns "Restore Purchase" when languageMode is 1,
        // and the Chinese text when it is 0.
        return strDic[strKey][languageMode];
    }
}
