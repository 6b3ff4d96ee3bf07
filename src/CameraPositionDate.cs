/*
 * Holds per-camera inspector settings: angle, target lock, distance, height, damping and a
 * position offset.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class CameraPositionDate : MonoBehaviour 
{
	public float angle;
	public bool fixedToTarget;

	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	public Vector3 positionOffset = Vector3.zero;
}
