/*
 * Turns the hardware back key, which Unity reports as KeyCode.Escape, into an action chosen by
 * _indiceDeEscenaAIr: quit, pause the battle, forward to the main camera's IManager, or load a
 * scene.
 */
using UnityEngine;

public class AndroidBackButton : MonoBehaviour {

	public GameManager.Escenas _indiceDeEscenaAIr;

	private IManager _actionManager;

    public ElementoHUD auxGameObject;
	
	#region Empieza, solo para inicializar.
	void Start () {
		// Stays null if the main camera has no IManager component; only the MainMenu branch checks
		// for that.
		_actionManager = (IManager) Camera.main.gameObject.GetComponent(typeof(IManager));
	}
	#endregion
	
	#region Corre cada dt. Solo se fija si tocaron el boton del telefono acorde.
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape)){

			switch(_indiceDeEscenaAIr){
			
			case GameManager.Escenas.None: Application.Quit(); break;
			
			case GameManager.Escenas.Battle:
				auxGameObject.pause();
				break;
            case GameManager.Escenas.MainMenu:
                if(_actionManager != null){
                    _actionManager.pressedBack();
                }
                break;
			default: 
				if(_indiceDeEscenaAIr == GameManager.Escenas.None){
					Application.Quit();
				}else{
					// The enum's integer value is used directly as the build index of the scene to
					// load.
					Application.LoadLevel((int) _indiceDeEscenaAIr);
				}				
				break;
			
			}
		}
	}
	#endregion
}
