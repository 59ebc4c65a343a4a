/*
 * Turns pointer events on one letter tile into word-building calls. Pressing starts a word from
 * this tile's transform, dragging streams the pointer's world position, entering and leaving
 * notify PointerHelper, and releasing finishes the word.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class MainChar : MonoBehaviour,IDragHandler,IPointerEnterHandler,IPointerExitHandler,IPointerDownHandler,IPointerUpHandler
{
	public Image WordSprite;
    [HideInInspector]
	public string Value
	{
		get{
			return _Value;
		}
		set{
			_Value=value;
		}
	}
    string _Value;

	public void OnDrag(PointerEventData eventData)
	{
        // The world-space point lets listeners follow the finger between tiles.
        if (Linker.Link.LevelMg.OnCreatingWord != null)
			Linker.Link.LevelMg.OnCreatingWord(Camera.main.ScreenToWorldPoint(eventData.position));
	}
		
	public void OnPointerEnter(PointerEventData eventData)
	{
		PointerHelper.Manager.OnEnterMainChar (transform);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		PointerHelper.Manager.OnExitMainChar (transform);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		Linker.Link.LevelMg.OnCreatingWordStart (transform);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
        Linker.Link.LevelMg.OnCreatingWordFinish();
    }
}
