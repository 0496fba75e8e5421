/*
 * Runs the title screen. The start object pulses in alpha, grows while hovered, and begins the
 * game at scale 70, on a touch, or when CheckOverStart is called. A few frames after Start it
 * loads label texts, hides all frames and clones the start frame's balls into CheckObj targets.
 * Starting fades out the logo and button, then hands over to GameManager to load progress and
 * spawn the first targets. If CheckObj.restart is already set at Start, the game starts without
 * input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartGame : BaseGameFrame
{
    public static StartGame Instance = null;

    GameObject startObj;
    /// <summary>
    /// logo
    /// </summary>
    GameObject logoObj;

    /// <summary>
    /// 开始爆炸特效
    /// </summary>
    GameObject explodeObj;

    GameObject restartUIObj;
    /// <summary>
    /// 多缩放一次
    /// </summary>
    bool scale = false;

    bool start = false;


    Vector3 originalScale;
    public float scaleSpeed = 5;
    float alphaArgs = -0.3f;

    /// <summary>
    /// 开始
    /// </summary>
    public BaseGameFrame startGameFrame;

    /// <summary>
    /// 开始界面的相机
    /// </summary>
    public Camera startGameCam;

    /// <summary>
    /// 游戏开始
    /// </summary>
    protected override void Start()
    {
        base.Start();
        // GameManager.ShowRestart reaches this object through Instance.
        Instance = this;
        startObj = gameObject;
        logoObj = transform.parent.Find("logo").gameObject;
        originalScale = startObj.transform.localScale;
        explodeObj = transform.parent.Find("start_explode").gameObject;
        explodeObj.SetActive(false);
        restartUIObj = transform.parent.Find("restart").gameObject;
        restartUIObj.SetActive(false);

        StartCoroutine(HideAllStarEnumerator());//延迟一帧执行隐藏所有星星，防止Editor模式隐藏数值没重置回来

        if (CheckObj.restart)
        {
            start = true;
            StartCoroutine(HideLogoAndStartInTime());
        }

        string appIdAR = "YOUR_BUGLY_APP_ID";
        BuglyAgent.InitWithAppId(appIdAR);
        BuglyAgent.EnableExceptionHandler();
    }

    void OnPointerEnter()
    {
        if (!start)
        {
            SoundManager.Instance.PlayPickAudio();
            var color = startObj.transform.GetComponent<Renderer>().material.color;
            // While scale is true, Update grows the button instead of pulsing its alpha, so it
            // stays fully opaque.
            startObj.transform.GetComponent<Renderer>().material.color = new Vector4(color.r, color.g, color.b, 1);
            scale = true;
        }
    }

    void OnTouch()
    {
        if (start)
        {
            return;
        }
        SoundManager.Instance.PlayPickAudio();
        // Setting start blocks later hover and touch handling, and clearing scale stops the growth
        // path in Update.
        scale = false;
        start = true;
        CheckObj.Instance.gameObject.SetActive(true);

        if (InputRayObj.Instance != null)
        {
            InputRayObj.Instance.SetVisible(false);
        }
        StartCoroutine(HideLogoAndStartInTime());
    }

    void OnPointerExit()
    {
        if (!start)
        {
            // The button shrinks back to its original scale only if the game has not started.
            startObj.transform.localScale = originalScale;
        }
        scale = false;
    }




    /// <summary>
    /// 生成游戏开始界面的开始按钮
    /// ，通过主游戏开始界面的按钮坐标生成
    /// </summary>
    public void CreateMainStartTriangle()
    {
        // Takes the first BaseGameFrame found under the parent, the parent itself included.
        startGameFrame = transform.parent.GetComponentInChildren<BaseGameFrame>();
        startGameCam = transform.GetComponentInChildren<Camera>();

        List<BallFunction> displayBallFunctionList = startGameFrame.ballFunctionList;
        // CheckObj's target list is replaced with fresh clones, one for each ball of the start
        // frame.
        CheckObj.Instance.objList = new List<GameObject>();
        for (int i = 0; i < displayBallFunctionList.Count; ++i)
        {
            //
            // 这里是计算出游戏开始界面的UI点,手机界面图上的位置
            //
            Vector3 pos = startGameCam.WorldToViewportPoint(displayBallFunctionList[i].transform.position + new Vector3(0, 50, 0));

            //每个按钮对应的目标物体
            GameObject obj = GameObject.Instantiate(displayBallFunctionList[i].transform.parent.gameObject);

            obj.transform.position = CamMgr.Instance.MobileCamera.ViewportToWorldPoint(pos);//转换UI点到世界坐标

            obj.transform.parent = CheckObj.Instance.transform;


            //
            // 这里，我们发射射线的方向就是框框游戏中的物体。
            // 
            CheckObj.Instance.objList.Add(obj);
        }
        CheckObj.Instance.ResetLineRendererList();
    }

    /// <summary>
    /// 隐藏所有的星星
    /// </summary>
    /// <returns></returns>
    IEnumerator HideAllStarEnumerator()
    {
        // By the time this resumes, every object active at load has run Start, so
        // GameManager.Instance is set.
        yield return null;
        yield return null;
        GameManager.Instance.LoadAllCustomString();
        GameManager.Instance.SetAllInputFieldEnable(false);
        GameManager.Instance.HideAllStarFrame();
        // A further frame passes after the frames are hidden and before the targets are built.
        yield return null;
        CreateMainStartTriangle();
    }

    public void ShowRestart()
    {
    }


    void Update()
    {
        // 放大第一阶段
        if (scale)
        {
            // Each axis gains scaleSpeed per second. With the default of 5, a button at x scale 60
            // reaches 70 after two seconds.
            startObj.transform.localScale += new Vector3(Time.deltaTime * scaleSpeed, Time.deltaTime * scaleSpeed, Time.deltaTime * scaleSpeed);
            if (startObj.transform.localScale.x >= 70)
            {
                SoundManager.Instance.PlayPickAudio();
                scale = false;
                start = true;
                CheckObj.Instance.gameObject.SetActive(true);
                InputRayObj.Instance.SetVisible(false);
                StartCoroutine(HideLogoAndStartInTime());
            }
        }
        else
        {
            var color = startObj.transform.GetComponent<Renderer>().material.color;
            // 颜色渐变第二阶段开启
            startObj.transform.GetComponent<Renderer>().material.color = new Vector4(color.r, color.g, color.b, color.a + alphaArgs * Time.deltaTime);
            if (startObj.transform.GetComponent<Renderer>().material.color.a < 0)
            {
                alphaArgs = 0.5f;
            }
            if (startObj.transform.GetComponent<Renderer>().material.color.a > 1)
            {
                alphaArgs = -0.5f;
            }
        }
    }

    void RecordClip()
    {      
        // Logs each microphone device name. Recording then starts into clip from the default
        // device: ten seconds, not looping, at 8000 Hz. StopAndPlayClip ends the recording and
        // plays it.
        string[] names = Microphone.devices;
        if (names.Length == 0)
        {
            Debug.LogError("Microphone.devices is null");
        }
        foreach (string name in names)
        {
            Debug.Log("device name = " + name);
        }

        if (names.Length == 0)
        {
            Debug.LogError("no mic device");
        }
        clip = Microphone.Start(null, false, 10, 8000);
    }

    void StopAndPlayClip()
    {
        Microphone.End(null);
        SoundManager.Instance.PlayAudioClip(clip);
    }

    /// <summary>
    /// 隐藏logo和开始按钮
    /// </summary>
    /// <returns></returns>
    IEnumerator HideLogoAndStartInTime()
    {
        //开始粒子特效
        explodeObj.SetActive(true);

        // Both fades start without waiting. The one- and two-second waits below add up to three
        // seconds before both objects are switched off.
        AlphaChangeEffect(startObj.transform.GetComponent<Renderer>(), 1, 0, 3);
        AlphaChangeEffect(logoObj.transform.GetComponent<Renderer>(), 1, 0, 3);
        yield return new WaitForSeconds(1);
        explodeObj.SetActive(false);
        yield return new WaitForSeconds(2);
        startObj.SetActive(false);
        logoObj.SetActive(false);

        // The order matters. Other frames are hidden first, LoadGame then re-shows the finished
        // frames and the current one, and only after that are targets spawned for the restored
        // frame.
        GameManager.Instance.HideOtherStarFrame();
        GameManager.Instance.LoadGame();
        GameManager.Instance.ShowMainCamTriangle();
        CheckObj.Instance.ResetLineRendererList();
        BallFunction.enable = true;
    }

    public void CheckOverStart()
    {
        // The start frame is hidden first, then the same start path runs as when the button
        // reaches scale 70.
        startGameFrame.gameObject.SetActive(false);

        SoundManager.Instance.PlayPickAudio();
        scale = false;
        start = true;
        CheckObj.Instance.gameObject.SetActive(true);
        InputRayObj.Instance.SetVisible(false);
        StartCoroutine(HideLogoAndStartInTime());
    }

    AudioClip clip;
}
