using UnityEngine;

/// <summary>
/// Made in the logo scene and kept across scenes: the game mode, the control mode, what is unlocked, the
/// robots and stage chosen, and the saved data. Its AudioSource is the battle music.
/// </summary>
public class GameManager : MonoBehaviour {

	/// <summary>
	/// Values 0 to 5 are the build indices. None means quit, and Championship is played in the QuickGame
	/// scene.
	/// </summary>
	public enum Escenas{
		None,
		MainMenu,
		Options,
		QuickGame,
		Championship,
		Battle
	}

	private static GameManager _ptr;

	public string[] _mechasNames = {
		"Iron Fang", "Volt", "Bulldozer", "Crusher", "Nova",
		"Rampage", "Titan", "Sparkplug", "Hammerhead", "Cyclone",
		"Mauler", "Vortex", "Scrapper", "Goliath", "Omega"
	};
	public string[] _stagesNames = { "Docks", "Rooftop", "Junkyard", "Foundry", "Stadium" };

	public int _indexEnemySelected = 0;
	public int _indexSkinSelected = 0;
	public int _indexScenarioSelected = 0;

	// True is the quick game, false the championship.
	private bool _modeGame = true;
	// True is the standard HUD, false the pro one.
	private bool _controlMode = true;

	private int _unlocksEnemies = 1;
	private int _unlocksSkins = 1;
	private int _unlocksRings = 1;

	void Awake () {
		_ptr = this;
		DontDestroyOnLoad(gameObject);
		loadData();
	}

	public static GameManager getPtr(){
		return _ptr;
	}

	public bool getModeGame(){ return _modeGame; }
	public void setModeGame(bool quickGame){ _modeGame = quickGame; }

	public bool getControlMode(){ return _controlMode; }
	public void setControlMode(bool standard){ _controlMode = standard; }

	public int getUnlocksEnemies(){ return _unlocksEnemies; }
	public int getUnlocksSkins(){ return _unlocksSkins; }
	public int getUnlocksRings(){ return _unlocksRings; }

	#region Guardado de datos.
	public void saveData(){
		PlayerPrefs.SetInt("skin", _indexSkinSelected);
		PlayerPrefs.SetInt("controlMode", _controlMode ? 1 : 0);
		PlayerPrefs.SetInt("unlocksEnemies", _unlocksEnemies);
		PlayerPrefs.SetInt("unlocksSkins", _unlocksSkins);
		PlayerPrefs.SetInt("unlocksRings", _unlocksRings);
		PlayerPrefs.Save();
	}

	private void loadData(){
		_indexSkinSelected = PlayerPrefs.GetInt("skin", 0);
		_controlMode = PlayerPrefs.GetInt("controlMode", 1) == 1;
		_unlocksEnemies = PlayerPrefs.GetInt("unlocksEnemies", 1);
		_unlocksSkins = PlayerPrefs.GetInt("unlocksSkins", 1);
		_unlocksRings = PlayerPrefs.GetInt("unlocksRings", 1);
	}

	/// <summary>
	/// Deletes all saved data and goes back to the defaults.
	/// </summary>
	public void resetSaveData(){
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		loadData();
	}
	#endregion
}
