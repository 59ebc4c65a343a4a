/*
 * Lets the player spin a wheel by dragging the pointer around its screen position. OnBeginDrag
 * records the starting pointer angle and starts two coroutines that loop while Touch is true: one
 * eases the wheel toward DesireRoation, which OnDrag updates, and the other plays a tick on
 * entering a new sector. On release, the leftover gap between the wheel and its target picks a
 * speed label, which goes to RotateWheel.CallWheel with the direction from CheckRotation. Dragging
 * is then disabled, unless the gap was under 10 degrees, in which case it is re-enabled after 0.3
 * seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class MasureSystem : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
	private Transform wheelTransform;

	public WheelRotateManager RotateWheel;

	private bool Touch;

	public bool EnableToRool;

	private bool TurnRight;

	private float[] SectorAngel;

	public Quaternion originalRotation;

	public Transform DesireRoation;

	private float startAngle;

	public float angle;

	private float Localangle;

	public void Start()
	{
		EnableToRool = true;
		wheelTransform = RotateWheel.wheel;
		originalRotation = wheelTransform.rotation;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!EnableToRool)
		{
			return;
		}

		Localangle = 0f;
		Touch = true;
		// Re-captured on each drag, so OnDrag's offset is applied to the wheel's pose at the start
		// of this drag.
		originalRotation = wheelTransform.rotation;
		DesireRoation.rotation = wheelTransform.rotation;
		Vector3 position = Camera.main.WorldToScreenPoint(wheelTransform.position);
		Vector3 direction = Input.mousePosition - position;
		// Rad2Deg converts radians to degrees; Atan2 gives the pointer's angle around the wheel's
		// screen position, so later drags are measured relative to this start.
		startAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
		StartCoroutine(Smooth());
		StartCoroutine(SoundHandler());
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!EnableToRool)
		{
			return;
		}

		Vector3 position = Camera.main.WorldToScreenPoint(wheelTransform.position);
		Vector3 direction = Input.mousePosition - position;
		Localangle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
		// Uses the angle swept since the drag began, e.g. a start of 30 and now 75 gives 45
		// degrees about the wheel's forward axis, keeping only the z component.
		Quaternion quaternion = Quaternion.AngleAxis(Localangle - startAngle, wheelTransform.forward);
		quaternion.y = 0f;
		quaternion.eulerAngles = new Vector3(0f, 0f, quaternion.eulerAngles.z);
		DesireRoation.rotation = originalRotation * quaternion;
		CheckRotation(DesireRoation.eulerAngles.z);
	}

	private IEnumerator Smooth()
	{
		while (Touch)
		{
			wheelTransform.rotation = Quaternion.Lerp(wheelTransform.rotation, DesireRoation.rotation, Time.deltaTime * 4f);
			yield return new WaitForEndOfFrame();
			// Measured after the lerp step, so angle is the lag still to close; OnEndDrag reads it
			// as fling strength.
			angle = Quaternion.Angle(wheelTransform.rotation, DesireRoation.rotation);
		}
	}

	private IEnumerator SoundHandler()
	{
		int PreviousSector = -1;

		while (Touch)
		{
			yield return new WaitForEndOfFrame();

			float cheackangle = wheelTransform.eulerAngles.z;

			// Each sector spans two consecutive boundaries, and the last index covers 0 up to the
			// first boundary instead. An angle exactly on a boundary matches none.
			for (int i = 0; i < RotateWheel._sectorsAngles.Length; i++)
			{
				float LowerLimit = RotateWheel._sectorsAngles[i];
				float UpperLimit = 0.0f;

				if (i < RotateWheel._sectorsAngles.Length - 1)
				{
					UpperLimit = RotateWheel._sectorsAngles[i + 1];
				}
				else
				{
					LowerLimit = 0.0f;
					UpperLimit = RotateWheel._sectorsAngles[0];
				}

				if ((cheackangle > LowerLimit) && (cheackangle < UpperLimit))
				{
					if (PreviousSector != i)
					{
						PreviousSector = i;
						SoundManager.Manager.EnvSound.PlayOneShot(SoundManager.Manager.EnvironmentSounds[16].Sound, 1.0f);
					}
				}
			}
		}
	}

	private void CheckRotation(float newRotation)
	{
		float oldRotation = wheelTransform.localEulerAngles.z;
		float Dir = newRotation - oldRotation;

		// Wraps the difference into 0 to 360, e.g. new 10 and old 350 gives -340 + 360 = 20, so
		// TurnRight is set.
		if (Dir < 0f)
		{
			Dir += 360f;
		}
		if (((Dir > 0f) && (Dir < 180f)))
		{
			TurnRight = true;
		}
		else
		{
			TurnRight = false;
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!EnableToRool)
		{
			return;
		}

		// Clearing Touch stops both coroutines at their next loop check.
		Touch = false;
		CalCulateSpeedForWheel(TurnRight);
		EnableToRool = false;
	}

	private void CalCulateSpeedForWheel(bool TurningDir)
	{
		string result = string.Empty;
		// The thresholds are checked from highest to lowest, e.g. angle 45 gives "Medium".
		if (angle >= 80f)
		{
			result = "Ultra";
		}
		else if (angle >= 60f)
		{
			result = "High";
		}
		else if (angle >= 40f)
		{
			result = "Medium";
		}
		else if (angle >= 20f)
		{
			result = "Slow";
		}
		else if (angle >= 10f)
		{
			result = "VerySlow";
		}
		else
		{
			StartCoroutine(EnableRoolAgain());
			return;
		}
		RotateWheel.CallWheel(result, TurningDir);
	}

	private IEnumerator EnableRoolAgain()
	{
		yield return new WaitForSeconds(0.3f);
		EnableToRool = true;
	}
}
