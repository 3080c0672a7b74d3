/*
 * Draws editor markers: a tiny red sphere on objects named COM, and a yellow unit wire cube on any
 * other object.
 */
using UnityEngine;

public class Gizmo : MonoBehaviour 
{
	void OnDrawGizmos()
	{
		if(gameObject.name=="COM")
		{
			Gizmos.color = Color.red;
			Gizmos.DrawSphere(transform.position, 0.01f);
		}
		else
		{
			Gizmos.color = Color.yellow;
			Gizmos.DrawWireCube(transform.position, new Vector3(1,1,1));
		}
	}
	
}
