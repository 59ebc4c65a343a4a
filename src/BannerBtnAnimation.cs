/*
 * Animates a banner button with DOTween. Each enable hides the icon layer and pops the button from
 * zero scale up to 1.1 and back to 1. Every five seconds after that, an idle cycle shrinks the
 * button to nothing, toggles the icon layer while it is hidden and grows it back. With IsStatic
 * set, none of the setup or animation runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BannerBtnAnimation : MonoBehaviour
{
    public Sprite BaseImage;
    public Image Stage;
    public RawImage IconStage;
    public GameObject IconStageBg;    
    public bool IsStatic;

    Transform BtnTransform;


    void Awake()
    {
        if (IsStatic)
            return;

        DOTween.Init();
        BtnTransform = this.transform;
    }

    void OnEnable()
    {
        if (IsStatic)
            return;

        ActiveAnim();
    }

    void ActiveAnim()
    {
        IconStage.enabled = false;
        IconStageBg.SetActive(false);
        BtnTransform.localScale = new Vector3(0, 0);
        StartAnim();
    }

    void StartAnim()
    {
        BtnTransform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.6f).OnComplete(() =>
        {
            BtnTransform.DOScale(new Vector3(1, 1, 1), 0.2f);
        });
        StartCoroutine(Animate());
    }

    // animate when idle
    IEnumerator Animate()
    {
        // Both bounds are 5, so every wait is exactly five seconds.
        yield return new WaitForSeconds(Random.Range(5f, 5f));

        while (true)
        {
            ScaleLoopManage();
            yield return new WaitForSeconds(Random.Range(5f, 5f));
        }
    }

    void ScaleLoopManage()
    {
        // These three tweens start together and split the time by their delays. From 0 to 0.1s the
        // button grows to 1.2. From 0.1 to 0.5s it shrinks to 0 and the icon flips. From 0.6 to
        // 1.0s it grows back to 1.2, then settles to 1 by 1.1s.
        BtnTransform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.1f);
        BtnTransform.DOScale(new Vector3(0f, 0f, 0f), 0.4f).OnComplete(() =>
        {
            PicChange();
        }).SetDelay(0.1f);
        BtnTransform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.4f).OnComplete(() =>
        {
            BtnTransform.DOScale(new Vector3(1f, 1f, 1f), 0.1f);
        }).SetDelay(0.6f);
    }

    void PicChange()
    {
        if (!IconStage.enabled)
        {
            IconStageBg.SetActive(true);
            IconStage.enabled = true;
        }
        else
        {
            IconStageBg.SetActive(false);
            IconStage.enabled = false;
        }
    }

    public void Prepare(bool active, Texture icon)
    {
        if (IsStatic == false && active)
        {
            IconStage.texture = icon;
        }

        gameObject.SetActive(active);
    }
}
