/*
 * Follows the Player after LevelManager's timeToWait has passed: the camera takes the player's
 * position, adds _camRotation to the player's Euler angles, then moves by _camPosition along its
 * own axes. While isEndFight is true it stops turning with the player and eases the offset towards
 * endFightPosition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameCamera : MonoBehaviour {

	public float _speed;

	public Vector3 _camPosition;
	public Vector3 _camRotation;

	private Transform _transform;
	private Transform _playerTransform;
	
	private float timeToWait = 3;
	private float timeToWaitInternal;

	public bool isEndFight;
	public Vector3 endFightPosition;

	#region Esperamos un tiempo y luego colocamos la camara.
	IEnumerator Start () {

		timeToWait = LevelManager.getPTR().timeToWait;

		timeToWaitInternal = Time.time + timeToWait;

		yield return new WaitForSeconds(timeToWait);

		_playerTransform = GameObject.FindWithTag("Player").transform;

		_transform = transform;
		_transform.position = _playerTransform.position;
		_transform.rotation = Quaternion.Euler(_playerTransform.rotation.eulerAngles + _camRotation);
		_transform.Translate(_camPosition);
	}
	#endregion
	
	#region Actualizamos un tronco de información.
	void LateUpdate () {
		
		if(!isEndFight){
			if(_playerTransform && Time.time >= timeToWaitInternal){
				_transform.position = _playerTransform.position;
				_transform.rotation = Quaternion.Euler(_playerTransform.rotation.eulerAngles + _camRotation);
				
				_transform.Translate(_camPosition);
			}
		}else{
			_transform.position = _playerTransform.position;
			
			// _camPosition itself is overwritten, so each frame closes a deltaTime fraction of the
			// remaining gap, about 1.7 percent per frame at 60 fps.
			_camPosition = Vector3.Lerp(_camPosition, endFightPosition, 1f * Time.deltaTime);
			_transform.Translate(_camPosition);
		}
	}
	#endregion
}
