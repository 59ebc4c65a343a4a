/*
 * Holds inspector-set colours for the four word outcomes (found, not found, repeated, extra); the
 * code only sets their defaults.
 */
using UnityEngine;

public class InGameAnimCtrl : MonoBehaviour
{
	public Color WordFoundColorLabel = new Color(0.3f, 0.85f, 0.3f, 1);
	public Color WordNotFoundColorLabel = new Color(0.9f, 0.25f, 0.25f, 1);
	public Color WordDuplicatedColorLabel = new Color(1, 0.8f, 0.2f, 1);
	public Color WordExtraColorLabel = new Color(0.3f, 0.6f, 1, 1);
}
