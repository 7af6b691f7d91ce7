/*
 * Shifts the object once at Start by iPhoneOffset: through Button.ScreenPosition when a Button is
 * present, otherwise with Transform.Translate.
 */
using UnityEngine;

public class PlatformPosition : MonoBehaviour
{
	public Vector3 iPhoneOffset = Vector3.zero;
		
	void Start()
	{
		Button button = gameObject.GetComponent<Button>();
		if(button != null)
		{
			button.ScreenPosition += Vector2.zero.Offset3_2(iPhoneOffset);	
		}
		else
		{
			transform.Translate(Vector3.zero.Offset3_2(iPhoneOffset));
		}
	}
}
