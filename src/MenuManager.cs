using UnityEngine;

/// <summary>
/// The IManager on the camera of the menu scenes and of the fight. _escena says which scene it serves.
/// </summary>
public class MenuManager : MonoBehaviour, IManager {

	public GameManager.Escenas _escena;

	#region Izquierda y derecha: modo de control en opciones, siguiente pelea en batalla.
	public void pressedLeft(int index){
		if(_escena == GameManager.Escenas.Options){
			GameManager.getPtr().setControlMode(false);
			GameManager.getPtr().saveData();
		}
	}

	public void pressedRight(int index){
		switch(_escena){
		case GameManager.Escenas.Options:
			GameManager.getPtr().setControlMode(true);
			GameManager.getPtr().saveData();
			break;
		case GameManager.Escenas.Battle:
			// The selection scene picks the next opponent by the game mode.
			Application.LoadLevel((int) GameManager.Escenas.QuickGame);
			break;
		}
	}
	#endregion

	public void pressedContinue(){
		Application.LoadLevel((int) GameManager.Escenas.Battle);
	}

	public void pressedBack(){
		if(_escena == GameManager.Escenas.MainMenu){
			Application.Quit();
		}else{
			Application.LoadLevel((int) GameManager.Escenas.MainMenu);
		}
	}

	/// <summary>
	/// Sent by BotonMenu before it loads a scene.
	/// </summary>
	void ShowLoadingMsg(){
		GameObject.Find("LoadingLabel").GetComponent<UILabel>().enabled = true;
	}
}
