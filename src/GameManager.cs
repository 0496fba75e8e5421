/*
 * Keeps an ordered list of constellation frames, the index of the frame being played and a count
 * of finished frames, saved under one PlayerPrefs key on quit and on entering edit mode. StartGame
 * drives it: LoadGame restores the count and shows finished frames, then ShowMainCamTriangle
 * spawns targets for the current frame or advances past a finished one. FinishOneGame counts
 * completions, and RestartGame resets everything over several frames while the Game layer is not
 * rendered. Edit mode reveals all frames with editable labels, whose texts persist per frame
 * object name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Singleton that owns the ordered list of constellation frames, tracks how many are finished and
/// which one is current, and saves progress as the finished count.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this object's Start has run.
    /// </summary>
    public static GameManager Instance = null;

    /// <summary>
    /// 一个步骤的所有游戏控制数组
    /// </summary>
    public List<BaseGameFrame> baseGameFrameList;

    /// <summary>
    /// 当前完成的个数
    /// </summary>
    public int curFinishCount = 0;
    /// <summary>
    /// 当前下标
    /// </summary>
    public int curFrameIndex = 0;
    /// <summary>
    /// 设置UI
    /// </summary>
    public GameObject gameUIObj;

    /// <summary>
    /// 游戏开始
    /// </summary>
    void Start()
    {
        Instance = this;
        curFrameIndex = 0;
        // GetInt yields 0 when the key was never saved. curFrameIndex is not restored here;
        // LoadGame does that.
        curFinishCount = PlayerPrefs.GetInt("GameFrameStep");
    }

    void OnApplicationQuit()
    {
        SaveGame();
    }

    /// <summary>
    /// Each label's text is read from PlayerPrefs under the frame's GameObject name, so frames with
    /// the same name share one stored text.
    /// </summary>
    public void LoadAllCustomString()
    {
        for (int i = 0; i < baseGameFrameList.Count; ++i)
        {
            baseGameFrameList[i].customString = PlayerPrefs.GetString(baseGameFrameList[i].gameObject.name);
            baseGameFrameList[i].label.text = baseGameFrameList[i].customString;
        }
    }
    /// <summary>
    /// Counts frames whose current label text differs from the text last read by
    /// LoadAllCustomString.
    /// </summary>
    public int GetChangeStringCount()
    {
        int count = 0;
        for (int i = 0; i < baseGameFrameList.Count; ++i)
        {
            if(baseGameFrameList[i].label.text != baseGameFrameList[i].customString)
            {
                ++count;
            }
        }
        return count;
    }
    /// <summary>
    /// Only changed labels are written. customString is left as it was, so GetChangeStringCount
    /// keeps counting those frames until LoadAllCustomString runs again.
    /// </summary>
    public void SaveAllCustomString()
    {
        for (int i = 0; i < baseGameFrameList.Count; ++i)
        {
            if (baseGameFrameList[i].label.text != baseGameFrameList[i].customString)
            {
                PlayerPrefs.SetString(baseGameFrameList[i].gameObject.name, baseGameFrameList[i].label.text);
            }
        }
    }



    /// <summary>
    /// 表示当前总图形完成个数+1
    /// </summary>
    public void FinishOneGame()
    {
        // The check uses ==, so the restart prompt fires only on the call that brings the count
        // exactly to the list size.
        ++curFinishCount;

        //表示游戏完成
        if (curFinishCount == baseGameFrameList.Count)
        {
            ShowRestart();
        }
    }

    void ShowRestart()
    {
        StartGame.Instance.ShowRestart();
    }

    void Update()
    {

    }

    /// <summary>
    /// 重置游戏
    /// </summary>
    public void RestartGame()
    {
        //重置参数
        curFinishCount = 0;

        //恢复baseGameFrameList数组
        List<BaseGameFrame> tmpList = new List<BaseGameFrame>();
        // The frames are copied out and the list is cleared before each frame's Restart is called.
        // ShowMainTriangleInSeconds later reads baseGameFrameList[0], so the list must hold frames
        // again by then.
        tmpList.AddRange(baseGameFrameList);
        baseGameFrameList.Clear();

        //重启所有图形检查
        for (int i = 0; i < tmpList.Count; ++i)
        {
            tmpList[i].Restart();
        }
        //线条重启
        LineRenderLogic.Instance.Restart();
        // ShowMainCamTriangle sets this flag once every frame is finished. Clearing it lets
        // ActiveStarAndResetCamTriangle disable balls and reset line renderers again.
        CheckObj.restart = false;
        StartCoroutine(ShowMainTriangleInSeconds());
    }

    IEnumerator ShowMainTriangleInSeconds()
    {
        // Everything except the Game layer renders while frames are switched on and off. Setting
        // the mask to -1 below restores every layer.
        CamMgr.Instance.MainCam.cullingMask = ~LayerMask.GetMask("Game");//暂时不渲染Game
        // When this resumes, every object active at load has run Start, and the frames have had a
        // full frame after their Restart calls.
        yield return null;
        yield return null;
        for (int i = 0; i < baseGameFrameList.Count; ++i)
        {
            baseGameFrameList[i].gameObject.SetActive(false);
        }
        curFrameIndex = 0;
        // Only the first frame is switched on, and the index returns to 0. At least one frame must
        // be in the list here.
        baseGameFrameList[curFrameIndex].gameObject.SetActive(true);
        yield return null;
        CamMgr.Instance.MainCam.cullingMask = -1;//恢复渲染
        yield return null;
        ShowMainCamTriangle();
        CheckObj.Instance.gameObject.SetActive(true);
        CheckObj.Instance.ResetLineRendererList();
        HideOtherStarFrame();
        // Middle input is turned off for play. ShowMainCamTriangle turns it back on only when
        // everything is finished on the Cardboard camera.
        CameraMiddleInputManager.Instance.SetEnable(false);
    }

    public void CheckCover()
    {
        List<Vector3> checkPosList = new List<Vector3>();
        for (int i = 0; i < CheckObj.Instance.objList.Count; ++i)
        {
            // Collects the world positions of CheckObj's current targets.
            checkPosList.Add(CheckObj.Instance.objList[i].transform.position);           
        }

        CheckCover(checkPosList);
    }

    public void CheckCover(List<Vector3> checkPosList)
    {
        int i = 0;
        for (; i < baseGameFrameList.Count; ++i)
        {
            // Stops at the first frame that GameUtility.CheckHasCover reports covered, with a 0.01
            // tolerance. It then starts one star activation that may disable ball input, and later
            // frames are not checked.
            if (GameUtility.CheckHasCover(baseGameFrameList[i], checkPosList, 0.01f))
            {
                StartCoroutine(ActiveStarAndResetCamTriangle(false));
                break;
            }
        }
    }

    /// <summary>
    /// 跳过当前步骤
    /// </summary>
    public void SkipCurStep()
    {
        // Balls are enabled first, and true is passed so that the activation keeps them enabled.
        BallFunction.enable = true;
        StartCoroutine(ActiveStarAndResetCamTriangle(true));
    }

    public void ShowAllStar()
    {
        StartCoroutine(ActiveAllCurStar());
    }


    /// <summary>
    /// 激活当前帧的所有星星
    /// </summary>
    /// <returns></returns>
    IEnumerator ActiveAllCurStar()
    {
        // The frame is captured once. If ShowMainCamTriangle advances curFrameIndex during the
        // loop, the loop still waits on this original frame.
        var curFrame = baseGameFrameList[curFrameIndex];

        BallFunction.enable = true;

        CheckObj.Instance.gameObject.SetActive(false);
        // Starts one activation per second until the frame reports all finished. CheckObj stays
        // hidden for the whole time.
        while (!curFrame.IsAllFinish())
        {
            StartCoroutine(ActiveStarAndResetCamTriangle(true));
            yield return new WaitForSeconds(1);
        }
        CheckObj.Instance.gameObject.SetActive(true);
    }
    IEnumerator ActiveStarAndResetCamTriangle(bool allowQuickEnable = false)
    {
        ActiveFrameStar();
        Instance.ShowMainCamTriangle();
        // Ball input is switched off only when the game is not in its finished state and the
        // caller did not ask to keep it enabled. The line renderers are reset one frame later.
        if (!CheckObj.restart && !allowQuickEnable)
        {
            BallFunction.enable = false;
        }
        yield return null;
        if (!CheckObj.restart)
        {
            CheckObj.Instance.ResetLineRendererList();
        }
    }

    public void ActiveFrameStar()
    {
        baseGameFrameList[curFrameIndex].randomCreate.ActiveCurrentObj();
    }

    public void HideAllStarFrame()
    {
        for (int i = 0; i < baseGameFrameList.Count; ++i)
        {
            baseGameFrameList[i].gameObject.SetActive(false);
        }           
    }

    public void HideOtherStarFrame()
    {
        for (int i = 0; i < baseGameFrameList.Count; ++i)
        {
            if(curFrameIndex != i)
            {
                baseGameFrameList[i].gameObject.SetActive(false);
            }
            else
            {
                baseGameFrameList[i].gameObject.SetActive(true);
            }
        }
    }

    public void ShowMainCamTriangle()
    {
        // This has three cases. If the current frame is unfinished, a new triangle is spawned for
        // it. If it is finished, the index moves on by one and that frame is shown and spawned:
        // with 5 frames and frame 1 done, the index becomes 2. If all frames are done, CheckObj is
        // hidden, restart is flagged and balls are disabled.
        if (curFinishCount != baseGameFrameList.Count)
        {
            if (!baseGameFrameList[curFrameIndex].IsAllFinish())
            {
                baseGameFrameList[curFrameIndex].randomCreate.CreateMainCamTriangle();
            }
            else
            {
                ++curFrameIndex;
                baseGameFrameList[curFrameIndex].gameObject.SetActive(true);
                baseGameFrameList[curFrameIndex].randomCreate.CreateMainCamTriangle();
            }
        }
        else
        {
            CheckObj.Instance.gameObject.SetActive(false);
            CheckObj.restart = true;
            // Gaze input is switched back on only when the Cardboard camera is the main camera.
            if (CamMgr.Instance.MainCam == CamMgr.Instance.CardboardMainCam)
            {
                CameraMiddleInputManager.Instance.SetEnable(true);
                InputRayObj.Instance.gameObject.SetActive(true);
            }
            BallFunction.enable = false;
        }
    }

    public void ClickEnterEditMode()
    {
        // A stored value of 1 for Remove_Edit_Ads skips the ad. Otherwise a rewarded video plays
        // when one is ready, and when none is ready edit mode opens directly.
        if (PlayerPrefs.GetInt("Remove_Edit_Ads") == 1)
        {
            EnterEditMode();
        }
        else
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
            else
            {
                EnterEditMode();
            }
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only a fully watched video opens edit mode. Skipped or failed views leave the game
        // unchanged.
        switch (result)
        {
            case ShowResult.Finished:
                // 获得奖励
                EnterEditMode();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    public void EnterEditMode()
    {
        // Progress is saved first. Leaving edit mode runs RestartGame, which sets the in-memory
        // finished count to 0.
        SaveGame();
        int i = 0;//编辑模式下，完成所有的游戏
        // Every frame is shown in its finished state: stars hidden, static model shown, and label
        // visible and editable with its placeholder. CheckObj and the game UI are hidden.
        for (; i < baseGameFrameList.Count; ++i)
        {
            CheckObj.Instance.gameObject.SetActive(false);
            baseGameFrameList[i].gameObject.SetActive(true);
            baseGameFrameList[i].HideAllStar();
            baseGameFrameList[i].staticObjBase.SetActive(true);
            // Frames without a label show only their static model.
            if (baseGameFrameList[i].label != null)
            {
                baseGameFrameList[i].label.gameObject.SetActive(true);
                baseGameFrameList[i].label.placeholder.gameObject.SetActive(true);
                baseGameFrameList[i].label.enabled = true;
            }
            gameUIObj.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles editing and the placeholder only. Whether the label object itself is active is not
    /// changed.
    /// </summary>
    public void SetAllInputFieldEnable(bool isEnable)
    {
        for (int i = 0; i < baseGameFrameList.Count; ++i)
        {
            baseGameFrameList[i].label.enabled = isEnable;
            baseGameFrameList[i].label.placeholder.gameObject.SetActive(isEnable);
        }
    }


    public void SaveGame()
    {
        // Only the finished count is stored here. Label texts are saved separately by
        // SaveAllCustomString.
        PlayerPrefs.SetInt("GameFrameStep", curFinishCount);
    }

    /// <summary>
    /// 读取游戏
    /// </summary>
    public void LoadGame()
    {
        // The saved step is the finished count, and doubles as the current index because frames
        // are completed strictly in order. If the key is missing the value is 0 and the game
        // starts fresh.
        int frameStep = PlayerPrefs.GetInt("GameFrameStep");
        // Example with 5 frames: step 3 gives index 3 with frames 0 to 2 shown finished, and step
        // 5 gives index 4.
        curFrameIndex = Mathf.Min(frameStep, baseGameFrameList.Count - 1);

        curFinishCount = frameStep;

        {
            // Every finished frame is shown in its finished static state with its label. When all
            // are finished the current index stays on the last one and the restart button shows.
            for (int i = 0; i < curFinishCount; ++i)
            {
                baseGameFrameList[i].gameObject.SetActive(true);
                baseGameFrameList[i].HideAllStar();
                baseGameFrameList[i].label.gameObject.SetActive(true);
                baseGameFrameList[i].staticObjBase.SetActive(true);
            }
            baseGameFrameList[curFrameIndex].gameObject.SetActive(true);
            Game.Restart.Instance.gameObject.SetActive(curFinishCount == baseGameFrameList.Count);
        }
    }
    public void ExitEditMode()
    {
        // Leaving edit mode restarts from the first frame, then shows the game UI and locks the
        // labels again.
        RestartGame();
        gameUIObj.SetActive(true);
        SetAllInputFieldEnable(false);
    }
}
