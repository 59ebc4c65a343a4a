using Linker;
using UnityEngine;
using UnityEngine.EventSystems;

public class SwapSystem : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler, IEventSystemHandler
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
		BaseMap = base.gameObject.GetComponentInParent<MapData>();
		SwapPos = base.transform;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!Menu<LevelMenu>.Instance.AnimateRun)
		{
			screenPoint = Camera.main.WorldToScreenPoint(Scroll.position);
			offset = Scroll.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z));
			screenPointSwap = Camera.main.WorldToScreenPoint(SwapPos.position);
			// Each offset keeps the grab point under the pointer, so the first drag frame does not
			// jump.
			offsetSwap = SwapPos.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z));
			Xamount = 0f;
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!Menu<LevelMenu>.Instance.AnimateRun)
		{
			// Only the pointer's x is followed, so the drag moves sideways only.
			Vector3 position = new Vector3(Input.mousePosition.x, screenPointSwap.y, screenPointSwap.z);
			Vector3 position2 = Camera.main.ScreenToWorldPoint(position) + offsetSwap;
			SwapPos.position = position2;
			// Xamount is the world x of the swap handle, and it starts from 0 after SwapSetZero.
			Xamount = SwapPos.position.x;
			Vector3 position3 = new Vector3(Input.mousePosition.x, screenPoint.y, screenPoint.z);
			Vector3 position4 = Camera.main.ScreenToWorldPoint(position3) + offset;
			// The visible scroll follows the pointer only while the handle stays within ±3 world
			// units; past that it stays where it is.
			if (Xamount < 3f && Xamount > -3f)
			{
				Scroll.position = position4;
			}
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// Xamount was cached during the drag, so resetting the handle here does not change the
		// decision below.
		SwapSetZero();
		// A drag of 1 unit or more either way switches season. A drag right, for example x = 1.4,
		// goes to the previous season, and a drag left goes to the next one. Anything shorter
		// snaps back.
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
