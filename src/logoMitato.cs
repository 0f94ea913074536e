/*
 * Counts _timeStamp down by frame time and, once it reaches zero, loads sceneToLoad a single time;
 * firstTime then makes every later Update return at once.
 */
using UnityEngine;

public class logoMitato : MonoBehaviour {
	public int sceneToLoad = 1;
	public float _timeStamp;
	
	private bool firstTime;
	
	#region Controla el tiempo de espera antes de ir a la escena de inicio.
	void Update () {
		if(firstTime){ return; }
		
		_timeStamp -= Time.deltaTime;
		
		if(_timeStamp <= 0  && !firstTime){
			Application.LoadLevel(sceneToLoad);
			firstTime = true;
		}
	}
	#endregion
}
