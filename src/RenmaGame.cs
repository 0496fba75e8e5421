/*
 * Plays the archer's finish sequence. The model fades in and plays its arrow animation, then a
 * separate arrow object fades in and is set moving by enabling its MoveForward. Later the static
 * model and label replace the archer. The arrow is found scene-wide by name, while the models are
 * found as children.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RenmaGame : BaseGameFrame
{
    GameObject renmaArrow;
    GameObject renmaMoveObj;
    GameObject renmaStaticObj;

    Animation renmaAnim;

    protected override void Start()
    {
        base.Start();
        // GameObject.Find only finds active objects, so renma_arrow must be active when Start
        // runs. It is then hidden until the sequence needs it.
        renmaArrow = GameObject.Find("renma_arrow");
        renmaMoveObj = transform.Find("renma").gameObject;
        renmaStaticObj = transform.Find("constellation_renma_001").gameObject;
        renmaAnim = renmaMoveObj.GetComponent<Animation>();
        renmaArrow.SetActive(false);
        renmaMoveObj.SetActive(false);
        renmaStaticObj.SetActive(false);

        this.staticObjBase = renmaStaticObj;
    }

    public override void Finish()
    {
        base.Finish();
        StartCoroutine(FinishEffect());
    }

    IEnumerator FinishEffect()
    {
        SoundManager.Instance.PlayAppearAudio();

        renmaMoveObj.SetActive(true);
        yield return StartCoroutine(AlphaChangeEffectCoroutine(renmaMoveObj.transform.Find("polySurface228").GetComponent<Renderer>(), 0, 1, 3));
        yield return new WaitForSeconds(1);
        renmaAnim.CrossFade("arrow");
        yield return new WaitForSeconds(3);
        renmaArrow.SetActive(true);
        yield return StartCoroutine(AlphaChangeEffectCoroutine(renmaArrow.GetComponent<Renderer>(), 0, 1, 1));
        SoundManager.Instance.PlaySoundWithID(1);
        // Enabling MoveForward starts the arrow flying left at 200 units per second.
        renmaArrow.GetComponent<MoveForward>().enabled = true;
        yield return new WaitForSeconds(2);
        yield return StartCoroutine(AlphaChangeEffectCoroutine(renmaMoveObj.transform.Find("polySurface228").GetComponent<Renderer>(), 1, 0, 3));
        yield return new WaitForSeconds(1);
        renmaStaticObj.SetActive(true);
        HideAllStar();
        SoundManager.Instance.PlayAppearAudio();
        if (label != null)
        {
            label.gameObject.SetActive(true);
            StartCoroutine(AlphaChangeEffectCoroutine(label, 0, 1, 3));
        }
        yield return StartCoroutine(AlphaChangeEffectCoroutine(renmaStaticObj.GetComponent<Renderer>(), 0, 1, 3));
        yield return new WaitForSeconds(1);
        // The archer is deactivated one second after the static model finishes fading in, about 18
        // seconds after the sequence began.
        renmaMoveObj.SetActive(false);
    }

    void Update()
    {       
    }
}
