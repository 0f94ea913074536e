/*
 * Runs the buttons of the pause popup that ElementoHUD.pause opens. Enabling the popup stops the
 * GameManager's audio and shows an interstitial ad; releasing a button resumes play, reloads the
 * battle, quits to the main menu, or opens or closes the combos panel.
 */
using UnityEngine;

public class BotonPopUp : MonoBehaviour {
	
	public enum BotonesMenuPause{
		eContinue,
		eRetry,
		eExit,
		Combos,
		Close
	}
	
	public BotonesMenuPause _boton;

    public LevelManager _levelManager;
    public GameManager _gameManager;

    public GameObject CombosPanel;
	
	// Use this for initialization
	void Start () {
        // References set in the inspector are kept; otherwise the managers are looked up by tag
        // and by object name.
        if(_levelManager == null){
            _levelManager = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
        }

        if(_gameManager == null){
            _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        }

        ShowPubli();
	}

    void OnEnable(){
        if(_gameManager == null){
            _gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        }

        if(_gameManager != null){
            _gameManager.audio.Stop();
        }

        ShowPubli();
    }

    public void ShowPubli()
    {
            Singletone<AdManager>.instance.mostrar_interstitial();
    }
	
    void OnPress(bool isDown){
        if(isDown){ return; }

        // Combos and Close only swap panels inside the pause menu, so the game stays frozen at
        // timeScale 0; every other button restores normal time first.
        if(_boton != BotonesMenuPause.Combos && _boton != BotonesMenuPause.Close){
            Time.timeScale = 1f;
        }

        switch(_boton){
            case BotonesMenuPause.eContinue:
                // Undoes ElementoHUD.pause: reactivates the HUD that matches the control mode,
                // hides this popup's parent and restarts the music.
                Transform parentPlayer = GameObject.FindWithTag("Player").transform;

                if (GameManager.getPtr().getControlMode()){
                    parentPlayer.Find("HUDStandard").gameObject.SetActive(true);
                }else{
                    parentPlayer.Find("HUDPro").gameObject.SetActive(true);
                }
                gameObject.transform.parent.gameObject.SetActive(false);

                if (_gameManager != null){
                    _gameManager.audio.Play();
                }
                break;
            case BotonesMenuPause.eRetry:
                Application.LoadLevel((int) GameManager.Escenas.Battle);
                break;
            case BotonesMenuPause.eExit:
                _levelManager.QuitGame();
                // Destroys only the LevelManager component, not its GameObject.
                Destroy(_levelManager);
                Application.LoadLevel((int) GameManager.Escenas.MainMenu);
                break;
            case BotonesMenuPause.Combos:
                CombosPanel.SetActive(true);
                break;
            case BotonesMenuPause.Close:
                transform.parent.gameObject.SetActive(false);
                break;
        }
    }
}
