/*
 * Spins the object about its own up axis at _speedRotation degrees per second, scaled by
 * Time.deltaTime so the speed does not depend on frame rate.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{	
	private Transform _transform;

	public float _speedRotation = 15;
	
	private void Start () {
		_transform = transform;
	}

	private void Update () {
		_transform.Rotate(Vector3.up, _speedRotation * Time.deltaTime, Space.Self);
	}

}
