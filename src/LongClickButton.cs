/*
 * Turns a press-and-hold into an action. While the pointer is down, the fill image grows toward
 * full. Once the hold passes requiredHoldTime, the event fires, the hold ends, and the fill drains
 * back at the same rate.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LongClickButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private bool pointerDown;

	private float pointerDownTime;

	public float requiredHoldTime;

	public UnityEvent onLongClick;

	public bool HasAnim;

	public Animator anim;

	[SerializeField]
	private Image fillImage;

	public void OnPointerDown(PointerEventData eventData)
	{
		pointerDown = true;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		Reset();
	}

	private void Update()
	{
		if (pointerDown)
		{
			pointerDownTime += Time.deltaTime;
			if (pointerDownTime > requiredHoldTime)
			{
				if (onLongClick != null)
				{
					onLongClick.Invoke();
					if (HasAnim)
					{
						anim.Play("WarningTextFadeOut");
					}
				}
				Reset();
			}
			fillImage.fillAmount = pointerDownTime / requiredHoldTime;
		}
		if (!pointerDown)
		{
			pointerDownTime -= Time.deltaTime;
			fillImage.fillAmount = pointerDownTime / requiredHoldTime;
			// Image.fillAmount is clamped to 0..1, so once the time drops below zero it reads 0
			// and the time is reset, which stops the drain.
			if (fillImage.fillAmount == 0f)
			{
				pointerDownTime = 0f;
			}
		}
	}

	private void Reset()
	{
		pointerDown = false;
	}
}
