/*
 * Start moves the object by the scaled offset and moves its box collider back by that plus
 * (40,-8,0).
 */
using UnityEngine;

public class CinematicSkip : MonoBehaviour
{
	public Vector3 iPhoneOffset = Vector3.zero;

	void Start ()
	{
		transform.Translate( Vector3.zero.Offset3_2( iPhoneOffset ) );
		(collider as BoxCollider).center = (collider as BoxCollider).center - Vector3.zero.Offset3_2( iPhoneOffset ) - new Vector3( 40, -8, 0 );
	}
}
