/*
 * Plays Taurus's finish sequence. The bull fades in over one second and sound 3 plays. After 4.5
 * seconds it crossfades to its run clip and charges for six seconds. It then fades out and is
 * replaced by the static model and label, with the stars hidden. Start finds both models by child
 * name and registers the static one as staticObjBase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TaurusGame : BaseGameFrame
{
    GameObject taurusMoveObj;
    GameObject taurusStaticObj;

    Animation taurusMoveAnim;

    protected override void Start()
    {
        base.Start();

        taurusMoveObj = transform.Find("Taurus").gameObject;
        taurusMoveAnim = taurusMoveObj.GetComponent<Animation>();
        taurusStaticObj = transform.Find("constellation_taurus_001").gameObject;


        taurusMoveObj.SetActive(false);
        taurusStaticObj.SetActive(false);

        this.staticObjBase = taurusStaticObj;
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
        taurusMoveObj.SetActive(true);
        yield return StartCoroutine(AlphaChangeEffectCoroutine(taurusMoveObj.GetComponentInChildren<Renderer>(), 0, 1, 1));
        SoundManager.Instance.PlaySoundWithID(3);
        yield return new WaitForSeconds(4.5f);
        taurusMoveAnim.CrossFade("run", 1);
        float timeCount = 0;
        while (timeCount < 6)
        {
            // Translate moves along the bull's own local axes, unlike the lion, so it runs in the
            // direction it faces at 100 units per second, roughly 600 units over the six seconds.
            taurusMoveObj.transform.Translate(100 * Time.deltaTime * Vector3.forward);
            timeCount += Time.deltaTime;
            yield return null;
        }

        yield return StartCoroutine(AlphaChangeEffectCoroutine(taurusMoveObj.GetComponentInChildren<Renderer>(), 1, 0, 1));
        taurusMoveObj.SetActive(false);
        HideAllStar();
        SoundManager.Instance.PlayAppearAudio();
        taurusStaticObj.SetActive(true);
        if (label != null)
        {
            label.gameObject.SetActive(true);
            StartCoroutine(AlphaChangeEffectCoroutine(label, 0, 1, 3));
        }
        yield return StartCoroutine(AlphaChangeEffectCoroutine(taurusStaticObj.GetComponentInChildren<Renderer>(), 0, 1, 1));
    }

}
