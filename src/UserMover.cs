/*
 * Stores a show position and a hide position set in the inspector.
 */
using UnityEngine;

public class UserMover : MonoBehaviour 
{	
	public Vector3 showPosition;
	public Vector3 hidePosition;
}
