/*
 * Forwards a button click to ScenarioManager.SkipScenario and holds no state of its own.
 */
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

public class SkipScript : MonoBehaviour
{
	[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
	public void OnButtonClicked()
	{
		ScenarioManager.SkipScenario();
	}
}
