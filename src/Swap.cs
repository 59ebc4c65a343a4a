/*
 * Turns horizontal drags into page changes for a swipe pager. When a drag starts, the code records
 * how far Scroll and this object sit from the pointer's world position. While dragging, this
 * object follows the pointer on x, and that x becomes Xamount. Scroll follows as well unless a
 * limit applies. When the drag ends, this object is reset to the origin and Xamount picks the
 * previous page, the next page, or the current one. Each choice tweens MoveObj so that
 * PageNavItems[CurPageId] lines up with MiddlePos.
 */
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using System;
using UnityEngine.SceneManagement;

public class Swap : MonoBehaviour , IBeginDragHandler, IEndDragHandler, IDragHandler
{
    Vector3 screenPoint;
    Vector3 offset;
    /// <summary>
    /// World x of this object during a drag, measured from x 0, where SwapSetZero puts it back;
    /// positive means a rightward drag.
    /// </summary>
    float Xamount;

    public Transform Scroll;
    Vector3 screenPointSwap;
    Vector3 offsetSwap;
    public Transform MiddlePos;
    public GameObject[] PageNavItems;
    public Transform MoveObj;
    [HideInInspector]
    public int CurPageId;
    public Action<int> OnSwipeFinish;
    Transform SwapPos;

    private void Start()
    {
        SwapPos = transform;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        screenPoint = Camera.main.WorldToScreenPoint(Scroll.position);
        // Keeping this offset stops Scroll from jumping onto the pointer on the first drag frame.
        offset = Scroll.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z));

        screenPointSwap = Camera.main.WorldToScreenPoint(SwapPos.position);
        offsetSwap = SwapPos.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z));

        Xamount = 0;
    }

    public void OnDrag(PointerEventData eventData)
    {
        var CurScreenPos = new Vector3(Input.mousePosition.x, screenPointSwap.y, screenPointSwap.z);

        Vector3 MouseSwapPos = Camera.main.ScreenToWorldPoint(CurScreenPos) + offsetSwap;
        SwapPos.position = MouseSwapPos;
        Xamount = SwapPos.position.x;

        CurScreenPos = new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z);
        Vector3 curPos = Camera.main.ScreenToWorldPoint(CurScreenPos) + offset;
        // Dragging right on page 0, or left on page 2, leaves Scroll still while this object keeps
        // moving.
        if ((CurPageId == 0 && Xamount > 0) || (CurPageId == 2 && Xamount < 0))
            return;
        // Scroll only follows while the drag stays within 3 units of the origin.
        if (Xamount < 3 && Xamount > -3)
            Scroll.position = curPos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Xamount keeps its last drag value after the reset, so a drag ending at -1.4 still calls
        // MoveToNextSeason.
        SwapSetZero();
        if (Xamount >= 1 || Xamount <= -1)
        {
            if (Xamount >= 1)
            {
                MoveToPreviousSeason();
            }
            else if (Xamount <= -1)
            {
                MoveToNextSeason();
            }
        }
        else
        {
            StayInSeason();
        }
    }

    public void SwapSetZero()
    {
        SwapPos.position = new Vector3(0, 0, SwapPos.position.z);
    }

    public void MoveToNextSeason()
    {
        if(CurPageId != (PageNavItems.Length - 1))
        {
            CurPageId += 1;
            // With MiddlePos at x 0 and the item at local x 800, MoveObj goes to -800, which
            // brings the item under MiddlePos.
            var DestinationPos = new Vector2(MiddlePos.position.x - PageNavItems[CurPageId].transform.localPosition.x, 0);
            MoveObj.transform.DOLocalMove(DestinationPos, 0.4f).SetEase(Ease.Unset, 0.1f);
            // Fires as soon as the tween starts, not when it finishes.
            if (OnSwipeFinish != null)
                OnSwipeFinish(CurPageId);
        }
        else
        {
            StayInSeason();
        }
    }

    public void MoveToPreviousSeason()
    {
        if (CurPageId != 0)
        {
            CurPageId -= 1;

            var DestinationPos = new Vector2(MiddlePos.position.x - PageNavItems[CurPageId].transform.localPosition.x, 0);
            MoveObj.transform.DOLocalMove(DestinationPos, 0.4f).SetEase(Ease.Unset, 0.1f);
            if (OnSwipeFinish != null)
                OnSwipeFinish(CurPageId);
        }
        else
        {
            StayInSeason();
        }
    }

    public void StayInSeason()
    {
        // Tweens back to the current page, undoing a partial drag.
        var DestinationPos = new Vector2(MiddlePos.position.x - PageNavItems[CurPageId].transform.localPosition.x, 0);
        MoveObj.transform.DOLocalMove(DestinationPos, 0.4f).SetEase(Ease.Unset, 0.1f);
    }
}
