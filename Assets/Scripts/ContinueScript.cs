/*
 * Turns clicks into the scenario's next-page trigger. The continue button calls OnButtonClicked
 * directly. Update treats a left click outside a fixed rectangle as a continue request and sends
 * it one frame later.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

public class ContinueScript : MonoBehaviour
{
	private Camera mCamera;
	private float xOffset = 0.0f;
	/// <summary>
	/// Set by a click in Update and consumed at the start of the following Update; it is shared by
	/// every instance.
	/// </summary>
	public static bool ContinueOnNextFrame = false;
	
	[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	public void OnButtonClicked()
	{
		if (!PauseManager.Instance().IsPauseActivated())
		{
			ScenarioManager.SendTrigger(new ScenarioManager.ScenarioTrigger.NextButtonClicked());
		}
	}
	
	// Use this for initialization
	private void Start ()
	{
		mCamera = GameObject.Find("AutoAdjustingCamera").GetComponent<Camera>();
		if(LoadLevelHelper.LoadedLevelName.StartsWith("WorldMap"))
		{
			xOffset = 500;
		}
	}
	
	/// <summary>
	/// When set, the next pending continue is dropped instead of sent, and the flag is cleared.
	/// </summary>
	public static bool ActionTrigerred = false;
	public static bool ClickingOnMenu = false;
	
	private void Update()
	{
		if (ContinueOnNextFrame)
		{
			if (!ActionTrigerred)
			{
				ScenarioManager.SendTrigger(new ScenarioManager.ScenarioTrigger.NextButtonClicked());
			}
			else
			{
				ActionTrigerred = false;
			}
			ContinueOnNextFrame = false;
		}
		if (!PauseManager.Instance().IsPauseActivated() && ScenarioManager.ScenarioCanContinue)
		{
			if (!ClickingOnMenu && Input.GetMouseButtonDown(0))
			{
				Vector3 vDevicePos = mCamera.ScreenToWorldPoint(Input.mousePosition);
				// World-space rectangle x 135..331 and y -280..-257, shifted 500 right on WorldMap
				// levels, where clicks do not continue.
				bool isClickInPause = vDevicePos.x >= 135 + xOffset && vDevicePos.x <= 190 + xOffset + 141 && vDevicePos.y <= -257 && vDevicePos.y >= -280;
				
				if (!isClickInPause)
				{
					ContinueOnNextFrame = true;
				}
			}
			// Cleared each frame this branch runs, so it suppresses at most one frame's click.
			ClickingOnMenu = false;
		}
	}
	
	private Vector2 GetMouseToScreenPosition()
	{
        Camera tempCamera = Camera.allCameras[0];
        Vector2 tempPos = tempCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, tempCamera.nearClipPlane));
        return new Vector2(tempPos.x, -tempPos.y);
	}
}
