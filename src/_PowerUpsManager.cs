/*
 * Component with a trigger-enter handler that takes no action on entry.
 */
using UnityEngine;

public class _PowerUpsManager : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
	}
	
}
