/*
 * Plays Libra's finish sequence. The moving model fades in over three seconds, holds for three and
 * fades out. The static model and label then fade in, with the stars hidden. Start hides both
 * models and registers the static one as staticObjBase, which GameManager shows directly when
 * loading or editing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LibraGame : BaseGameFrame
{
    /// <summary>
    /// 特效对象
    /// </summary>
    public GameObject libraMoveObj = null;

    /// <summary>
    /// 静态对象
    /// </summary>
    public GameObject libraStaticObj = null;

    protected override void Start()
    {
        base.Start();
        libraMoveObj.SetActive(false);
        libraStaticObj.SetActive(false);

        this.staticObjBase = libraStaticObj;
    }

    public override void Finish()
    {
        base.Finish();
        StartCoroutine(FinishEffect());
    }

    IEnumerator FinishEffect()
    {
        SoundManager.Instance.PlayAppearAudio();
        Renderer rendererCom = libraMoveObj.transform.Find("polySurface200").GetComponent<Renderer>();
        libraMoveObj.SetActive(true);
        // Each fade is awaited, so the sequence takes about twelve seconds. The label fade runs
        // alongside the final static-model fade.
        yield return StartCoroutine(AlphaChangeEffectCoroutine(rendererCom, 0, 1, 3));
        yield return new WaitForSeconds(3);
        yield return StartCoroutine(AlphaChangeEffectCoroutine(rendererCom, 1, 0, 3));
        SoundManager.Instance.PlayAppearAudio();
        libraStaticObj.SetActive(true);
        HideAllStar();
        if (label != null)
        {
            label.gameObject.SetActive(true);
            StartCoroutine(AlphaChangeEffectCoroutine(label, 0, 1, 3));
        }
        yield return StartCoroutine(AlphaChangeEffectCoroutine(libraStaticObj.GetComponent<Renderer>(), 0, 1, 3));
    }

}
