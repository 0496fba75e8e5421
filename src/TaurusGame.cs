using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TaurusGame : BaseGameFrame
{
    GameObject cancerMoveObj;
    GameObject cancerStaticObj;

    Animation cancerMoveAnim;

    protected override void Start()
    {
        base.Start();

        cancerMoveObj = transform.Find("Taurus").gameObject;
        cancerMoveAnim = cancerMoveObj.GetComponent<Animation>();
        cancerStaticObj = transform.Find("constellation_taurus_001").gameObject;


        cancerMoveObj.SetActive(false);
        cancerStaticObj.SetActive(false);

        this.staticObjBase = cancerStaticObj;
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
        cancerMoveObj.SetActive(true);
        yield return StartCoroutine(AlphaChangeEffectCoroutine(cancerMoveObj.GetComponentInChildren<Renderer>(), 0, 1, 1));
        SoundManager.Instance.PlaySoundWithID(3);
        yield return new WaitForSeconds(4.5f);
        cancerMoveAnim.CrossFade("run", 1);
        float timeCount = 0;
        // The figure runs 6 s at 100 units per second along its own forward axis, which is about
        // 600 units.
        while (timeCount < 6)
        {
            cancerMoveObj.transform.Translate(100 * Time.deltaTime * Vector3.forward);
            timeCount += Time.deltaTime;
            yield return null;
        }

        yield return StartCoroutine(AlphaChangeEffectCoroutine(cancerMoveObj.GetComponentInChildren<Renderer>(), 1, 0, 1));
        cancerMoveObj.SetActive(false);
        HideAllStar();
        SoundManager.Instance.PlayAppearAudio();
        cancerStaticObj.SetActive(true);
        if (label != null)
        {
            label.gameObject.SetActive(true);
            StartCoroutine(AlphaChangeEffectCoroutine(label, 0, 1, 3));
        }
        yield return StartCoroutine(AlphaChangeEffectCoroutine(cancerStaticObj.GetComponentInChildren<Renderer>(), 0, 1, 1));
    }

}
