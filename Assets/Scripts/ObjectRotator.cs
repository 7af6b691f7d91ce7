/*
 * Spins the object every frame at xAxis, yAxis and zAxis degrees per second about its local axes.
 */
using UnityEngine;

public class ObjectRotator : MonoBehaviour
{
	public float xAxis;
	public float yAxis;
	public float zAxis;
	
	private void Update()
	{
		gameObject.transform.Rotate(xAxis * Time.deltaTime, yAxis * Time.deltaTime, zAxis * Time.deltaTime);
	}
}
