/*
 * Points a rotated hand at a target and bobs it vertically on an endless yoyo tween tagged with id
 * 1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LearnPointerHand : MonoBehaviour
{
    public Transform Hand;

    public void Show(Transform target, float startOffset, float rotation, float destOffset = 1, float duration = 0.5f, bool downUp = false, float targetXOffset = 0)
    {
        gameObject.SetActive(true);
        Hand.rotation = Quaternion.Euler(0, 0, rotation);
        Hand.position = target.position;
        Hand.position += new Vector3(targetXOffset, 0);
        // Lowers the hand in its parent's space by target local y plus startOffset, e.g. 3 and 2
        // give 5 units.
        Hand.localPosition -= new Vector3(0, target.localPosition.y + startOffset, 0);

        Vector3 pos = new Vector3(Hand.position.x, target.position.y, target.position.z);

        if (!downUp)
        {
            Hand.DOMove(pos - new Vector3(0, destOffset, 0), duration).SetLoops(-1, LoopType.Yoyo).SetId(1);
        }
        else
        {
            // With downUp, destOffset is ignored and the hand always travels 2 units below the
            // target's height.
            Hand.DOMove(pos - new Vector3(0, 2, 0), duration).SetLoops(-1, LoopType.Yoyo).SetId(1);
        }
    }

    public void Close()
    {
        // Kills every tween with id 1, not only this hand's.
        DOTween.Kill(1);
        gameObject.SetActive(false);
    }

    public void ShowBlackScreen(bool active)
    {
        gameObject.SetActive(active);
        Hand.gameObject.SetActive(!active);
    }
}
