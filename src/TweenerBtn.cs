/*
 * Scales a button in on enable. It does a delayed pop from zero to 1.1, a looping pulse to
 * LoopScale and back, or the pop followed by the pulse. Coroutines wait first and skip tweening if
 * the object went inactive.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class TweenerBtn : MonoBehaviour
{
	public bool Loop;

	public bool StartAndLoop;

	public float DelayForStartAnim;

	public float LoopScale = 1.3f;

	private Transform TransformObj;

	private void Awake()
	{
		TransformObj = GetComponent<Transform>();
	}

	public void OnEnable()
	{
		// Stops this button's own loop, so a re-enabled button never runs two.
		DOTween.Kill(this);
		if (Loop)
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
			StartCoroutine(TweenLoopAnim());
		}
		else
		{
			transform.localScale = new Vector3(0f, 0f, 0f);
			StartCoroutine(TweenStartAnim());
		}
	}

	private IEnumerator TweenStartAnim()
	{
		yield return new WaitForSeconds(DelayForStartAnim);
		if (TransformObj.gameObject.activeInHierarchy)
		{
			// This pop uses id 1 rather than this component, so the Kill in OnEnable does not stop
			// it.
			TransformObj.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.6f).SetEase(Ease.OutBack).SetId(1);
		}
		if (StartAndLoop)
		{
			StartCoroutine(TweenLoopAnim());
		}
	}

	private IEnumerator TweenLoopAnim()
	{
		if (StartAndLoop)
		{
			// The pulse starts 0.1 s after the pop begins, while the pop is still running.
			yield return new WaitForSeconds(0.1f);
		}
		else
		{
			yield return new WaitForSeconds(DelayForStartAnim);
		}
		if (TransformObj.gameObject.activeInHierarchy)
		{
			Sequence sequence = DOTween.Sequence();
			sequence.Append(TransformObj.DOScale(new Vector3(LoopScale, LoopScale, LoopScale), 0.5f).SetEase(Ease.OutBack));
			// Each prepend goes before everything added so far, so one cycle is 0.9 s idle, 0.5 s
			// grow and 0.5 s shrink, 1.9 s in all.
			sequence.PrependInterval(0.5f);
			sequence.Append(TransformObj.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.InBack));
			sequence.PrependInterval(0.4f);
			// -1 loops forever, until a Kill on this button.
			sequence.SetLoops(-1);
			sequence.SetId(this).Play();
		}
	}
}
