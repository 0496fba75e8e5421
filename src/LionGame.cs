/*
 * Plays the lion's finish sequence. The lion fades in over one second and its sound plays. After
 * 3.2 seconds it walks forward for six seconds, then fades out and is hidden, and the static model
 * and label appear. Start finds both models by child name, hides them and registers the static one
 * as staticObjBase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LionGame : BaseGameFrame
{
    GameObject lionMoveObj;
    GameObject lionStaticObj;

    Animation lionMoveAnim;

    protected override void Start()
    {
        base.Start();
        lionMoveObj = transform.Find("lion").gameObject;
        lionMoveAnim = lionMoveObj.GetComponent<Animation>();
        lionStaticObj = transform.Find("constellation_lion_001").gameObject;

        lionMoveObj.SetActive(false);
        lionStaticObj.SetActive(false);

        this.staticObjBase = lionStaticObj;
    }
    void Update()
    {

    }

    public override void Finish()
    {
        base.Finish();
        StartCoroutine(FinishEffect());
    }

    IEnumerator FinishEffect()
    {
        SoundManager.Instance.PlayAppearAudio();
        lionMoveObj.SetActive(true);
        yield return StartCoroutine(AlphaChangeEffectCoroutine(lionMoveObj.GetComponentInChildren<Renderer>(), 0, 1, 1));
        SoundManager.Instance.PlayLionAudio();
        yield return new WaitForSeconds(3.2f);  

        // CrossFade blends into the walk clip over one second while the movement loop below is
        // already running.
        lionMoveAnim.CrossFade("walk",1);
        float timeCount = 0;
        while (timeCount < 6)
        {
            // Moves 20 units per second along the parent's forward axis, about 120 units over the
            // six seconds, independent of frame rate.
            lionMoveObj.transform.localPosition += 20 * Time.deltaTime * Vector3.forward;
            timeCount += Time.deltaTime;
            yield return null;
        }

        yield return StartCoroutine(AlphaChangeEffectCoroutine(lionMoveObj.GetComponentInChildren<Renderer>(), 1, 0, 1));
        lionMoveObj.SetActive(false);
        HideAllStar();
        SoundManager.Instance.PlayAppearAudio();
        lionStaticObj.SetActive(true);
        if(label != null)
        {
            label.gameObject.SetActive(true);
            StartCoroutine(AlphaChangeEffectCoroutine(label, 0, 1, 3));
        }
        yield return StartCoroutine(AlphaChangeEffectCoroutine(lionStaticObj.GetComponentInChildren<Renderer>(), 0, 1, 1));
    }
}
