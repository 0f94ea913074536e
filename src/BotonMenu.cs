/*
 * Handles a menu button's release according to its _boton kind: scene loads that also set the
 * game-mode flag, navigation forwarded to the main camera's IManager, save reset, and leaderboard,
 * achievements or store pages. Start only relabels the eNextBattle button, and only when
 * getModeGame() is true.
 */
using UnityEngine;
using System;

public class BotonMenu : MonoBehaviour {

	public enum Botones{
		eSelectBattle,
		eChampionship,
		eOpciones,
		eIrAEscena,
		eLeft,
		eRight,
		eContinue,
		eBack,
		eResetSaveData,
		eNextBattle,
        Leaderboard,
        Achievements,
        MoreGames,
        Pro
	}
	
	public Botones _boton;
	public GameManager.Escenas _indiceDeEscenaAIr;
	
	private IManager _cam;

	
	#region Inicializo esta variable frente a inicio.
	void Start () {
		_cam = (IManager) Camera.main.gameObject.GetComponent(typeof(IManager));

        switch(_boton){
			
			case Botones.eNextBattle:
                Convert.ToInt32(LevelManager.getPTR().getEnemy().name.Substring(10,2));

                if(GameManager.getPtr().getModeGame()){
                    GetComponentInChildren<UILabel>().text = "random\nfight";
                }

            	break;
		}
	}
	#endregion

	void OnPress(bool isDown)
	{
		// Acts on release only; the press-down event returns at once.
		if(isDown){ return; }
		
		switch(_boton){
			
		case Botones.eIrAEscena:
			// Championship clears the mode flag and QuickGame sets it; other targets leave it
			// unchanged.
			if(_indiceDeEscenaAIr == GameManager.Escenas.Championship) {
				GameManager.getPtr().setModeGame(false);	
			} else if (_indiceDeEscenaAIr == GameManager.Escenas.QuickGame) {
				GameManager.getPtr().setModeGame(true);
			}
			
			Camera.main.gameObject.SendMessage("ShowLoadingMsg");
			
			// Championship is then loaded through the QuickGame scene index, so both modes share
			// one scene and differ only in the flag set above; the field keeps the rewritten value
			// afterwards.
			if(_indiceDeEscenaAIr == GameManager.Escenas.Championship) {
				_indiceDeEscenaAIr = GameManager.Escenas.QuickGame;
			}
			
			Application.LoadLevel((int)_indiceDeEscenaAIr);
			
			break;
			
		case Botones.eLeft:
			_cam.pressedLeft(0);
			break;
			
		case Botones.eRight:
			_cam.pressedRight(0);
			break;
			
		case Botones.eContinue:
			_cam.pressedContinue();
			break;
			
		case Botones.eBack:
			// Shows the loading label, when such an object exists, before handing the back action
			// to the IManager.
			if(GameObject.Find("LoadingLabel") != null){
				GameObject.Find("LoadingLabel").GetComponent<UILabel>().enabled = true;
			}
			_cam.pressedBack();
			break;
			
		case Botones.eResetSaveData:
			GameManager.getPtr().resetSaveData();
			break;
			
		case Botones.eNextBattle:
			// Advances the same way as eRight.
			_cam.pressedRight(0);
			break;
        case Botones.Leaderboard:
            LoadLeaderBoardsUI();
            break;
        case Botones.Achievements:
            LoadAchivmentsUI();
            break;
        case Botones.MoreGames:
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Mitato");
            break;
        case Botones.Pro:
            Application.OpenURL("https://play.google.com/store/apps/details?id=net.mitato.steelstreetfighterpro");
            break;
		default: break;
			
		}
	}
    public void LoadLeaderBoardsUI()
    {
        Singletone<ConnectGooglePlay>.instance.ShowLeaderBoardsUI();
    }
    public void LoadAchivmentsUI()
    {
        Singletone<ConnectGooglePlay>.instance.ShowAchivmentsUI();
    }
}
