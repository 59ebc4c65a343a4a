/*
 * Shows one letter cell: a background image whose sprite can be set or swapped to FillSprite, a
 * letter image, and named states mapped to animation clips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tile : MonoBehaviour
{
    public Animation AnimationController;

    public bool Fill;

    public ParticleSystem FoundParticle;

    public Image WordImg;
    public Image TileImg;
    public Sprite FillSprite;

    [HideInInspector]
    public Vector2 Pos;

    /// <summary>
    /// A tile can take a hint only while its letter image is hidden.
    /// </summary>
    public bool IsHintable => !WordImg.enabled;

    public void SpriteTileSet(Sprite defaultBack)
    {
        TileImg.sprite = defaultBack;
    }
	/// <summary>
	/// Unknown state names do nothing.
	/// </summary>
	public void AnimationHandler(string State)
    {
        switch (State)
        {
            case "Complete":
                AnimationController.Play("CharComplete");
                // The fill sprite appears 0.25 s after the clip starts; StartCoroutine needs the
                // tile's GameObject to be active.
                StartCoroutine(SprieImageChange());

                break;

            case "PopUp":
                AnimationController.Play("CharPopUp");
                break;

            case "Hint":
                AnimationController.Play("CharHint");
                break;

            case "Off":
                AnimationController.Play("OffStart");
                break;
            case "CompletePopUp":
                AnimationController.Play("CharCompletePopUp");
                // Unlike Complete, this swaps the sprite at once.
                TileImg.sprite = FillSprite;
                break;

            default:
                break;
        }

    }

    private IEnumerator SprieImageChange()
    {
        yield return new WaitForSeconds(.25f);
        TileImg.sprite = FillSprite;
        
    }

}
