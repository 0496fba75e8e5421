/*
 * Plays the twins' finish sequence. Both parts of the moving model fade in together over three
 * seconds, hold for three and fade out together. The static model and label then appear, with the
 * stars hidden. Start hides both models and registers the static one as staticObjBase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShuangziGame : BaseGameFrame
{
    /// <summary>
    /// 特效对象
    /// </summary>
    public GameObject moveObj = null;

    /// <summary>
    /// 静态对象
    /// </summary>
    public GameObject staticObj = null;

    protected override void Start()
    {
        base.Start();
        moveObj.SetActive(false);
        staticObj.SetActive(false);

        this.staticObjBase = staticObj;
    }

    public override void Finish()
    {
        base.Finish();
        StartCoroutine(FinishEffect());
    }

    IEnumerator FinishEffect()
    {
        SoundManager.Instance.PlayAppearAudio();
        moveObj.SetActive(true);
        var renderer1 = moveObj.transform.Find("polySurface71").GetComponent<Renderer>();
        var renderer2 = moveObj.transform.Find("polySurface76").GetComponent<Renderer>();
        // The first fade is started without waiting and the second is awaited. Both last three
        // seconds, so they end together.
        StartCoroutine(AlphaChangeEffectCoroutine(renderer1, 0, 1, 3));
        yield return StartCoroutine(AlphaChangeEffectCoroutine(renderer2, 0, 1, 3));
        yield return new WaitForSeconds(3);
        StartCoroutine(AlphaChangeEffectCoroutine(renderer1, 1, 0, 3));
        yield return StartCoroutine(AlphaChangeEffectCoroutine(renderer2, 1, 0, 3));
        SoundManager.Instance.PlayAppearAudio();
        staticObj.SetActive(true);
        HideAllStar();
        if (label != null)
        {
            label.gameObject.SetActive(true);
            StartCoroutine(AlphaChangeEffectCoroutine(label, 0, 1, 3));
        }
        yield return StartCoroutine(AlphaChangeEffectCoroutine(staticObj.GetComponent<Renderer>(), 0, 1, 3));
    }

}
