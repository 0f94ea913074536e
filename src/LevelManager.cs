using UnityEngine;

/// <summary>
/// Runs the fight scene: makes the chosen enemy, shows the player's HUD for the control mode, and counts the
/// fight's clock down once timeToWait has passed.
/// </summary>
public class LevelManager : MonoBehaviour {

	private const float fightLength = 60f;

	private static LevelManager _ptr;

	// Seconds before the fight starts. GameCamera waits them too.
	public float timeToWait = 3;

	private GameObject _enemy;
	private float _startTime;
	private float _currentTime = fightLength;
	private bool _clockStopped = false;

	#region Creamos al enemigo elegido en la selección.
	void Awake () {
		_ptr = this;

		// BotonMenu reads the two digits at positions 10 and 11 of the name.
		_enemy = new GameObject("EnemyMecha" + (GameManager.getPtr()._indexEnemySelected + 1).ToString("00"));
		_enemy.tag = "Enemy";
		_enemy.AddComponent<AiMecanimScript>();
	}
	#endregion

	#region Mostramos solo el HUD del modo de control.
	void Start () {
		_startTime = Time.time + timeToWait;

		bool standard = GameManager.getPtr().getControlMode();
		Transform parentPlayer = GameObject.FindWithTag("Player").transform;
		parentPlayer.Find("HUDStandard").gameObject.SetActive(standard);
		parentPlayer.Find("HUDPro").gameObject.SetActive(!standard);
	}
	#endregion

	#region El reloj corre en tiempo escalado; al llegar a 0 termina la pelea.
	void Update () {
		if(_clockStopped || Time.time < _startTime){ return; }

		_currentTime = fightLength - (Time.time - _startTime);

		if(_currentTime <= 0){
			_currentTime = 0;
			_clockStopped = true;
			Camera.main.GetComponent<GameCamera>().isEndFight = true;
		}
	}
	#endregion

	public static LevelManager getPTR(){
		return _ptr;
	}

	public GameObject getEnemy(){
		return _enemy;
	}

	/// <summary>
	/// Whole seconds left in the fight.
	/// </summary>
	public int getCurrentTime(){
		return (int) _currentTime;
	}

	/// <summary>
	/// Leaving the fight from the pause panel: the clock stops and the enemy goes.
	/// </summary>
	public void QuitGame(){
		_clockStopped = true;
		Destroy(_enemy);
	}
}
