/*
 * Handles horizontal swipes between map seasons. Begin-drag stores offsets so the scroll transform
 * and this object both follow the pointer's x. Drag moves this object freely but moves the scroll
 * only while this object's x stays within three units. End-drag snaps this object back and picks
 * the previous, next or same season from its last x.
 */
using Linker;
using UnityEngine;
using UnityEngine.EventSystems;

public class SwapSystem : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
	private Vector3 screenPoint;

	private Vector3 offset;

	private float Xamount;

	public MapData BaseMap;

	public Transform Scroll;

	public Transform SwapPos;

	private Vector3 screenPointSwap;

	private Vector3 offsetSwap;

	private void Start()
	{
		BaseMap = gameObject.GetComponentInParent<MapData>();
		SwapPos = transform;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!Menu<LevelMenu>.Instance.AnimateRun)
		{
			screenPoint = Camera.main.WorldToScreenPoint(Scroll.position);
			offset = Scroll.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z));
			screenPointSwap = Camera.main.WorldToScreenPoint(SwapPos.position);
			offsetSwap = SwapPos.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z));
			Xamount = 0f;
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!Menu<LevelMenu>.Instance.AnimateRun)
		{
			Vector3 swapScreenPos = new Vector3(Input.mousePosition.x, screenPointSwap.y, screenPointSwap.z);
			Vector3 swapWorldPos = Camera.main.ScreenToWorldPoint(swapScreenPos) + offsetSwap;
			SwapPos.position = swapWorldPos;
			Xamount = SwapPos.position.x;
			Vector3 scrollScreenPos = new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z);
			Vector3 scrollWorldPos = Camera.main.ScreenToWorldPoint(scrollScreenPos) + offset;
			// Past ±3 the scroll freezes where it was while Xamount keeps tracking the pointer.
			if (Xamount < 3f && Xamount > -3f)
			{
				Scroll.position = scrollWorldPos;
			}
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		SwapSetZero();
		// Xamount was stored during the drag, so zeroing the position first leaves it intact; for
		// example, 1.4 moves to the previous season, -2 to the next, and -0.6 stays.
		if (Xamount >= 1f || Xamount <= -1f)
		{
			if (Xamount >= 1f)
			{
				BaseMap.MoveToPreviousSeason();
			}
			else if (Xamount <= -1f)
			{
				BaseMap.MoveToNextSeason();
			}
		}
		else
		{
			BaseMap.StayInSeason();
		}
	}

	public void SwapSetZero()
	{
		SwapPos.position = new Vector3(0f, 0f, SwapPos.position.z);
	}
}
