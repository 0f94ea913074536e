/*
 * One battle HUD element whose role is set by _me. Start finds its data source (the Player's
 * playerStatus or the Enemy's AiMecanimScript) and its child bar or label, and Update copies life,
 * stamina or the current time into them each frame. The pause element calls pause on release, and
 * AndroidBackButton also calls pause directly.
 */
using UnityEngine;

public class ElementoHUD : MonoBehaviour {

	public enum HUDElements{
		eNone,
		ePause,
		eLifePlayer,
		eLifeEnemy,
		eStaminaPlayer,
		eStaminaEnemy,
		eTime
	}
	
	public HUDElements _me;
	
	private UILabel _label;
	private UISprite _bar;
	
	private playerStatus _playerStatus;
	private AiMecanimScript _enemyStatus;

    public GameObject panelPause;
	
	#region Inicializamos los elementos que se van a actualizar
	void Start () {
		
		switch(_me){
		
		case HUDElements.eLifePlayer:
		case HUDElements.eStaminaPlayer:
			_playerStatus = GameObject.FindWithTag("Player").GetComponent<playerStatus>();
			_bar = gameObject.GetComponentInChildren<UISprite>();
			// Bars start full until the first Update reads the real value.
			_bar.fillAmount = 1;
			break;
			
		case HUDElements.eLifeEnemy:
		case HUDElements.eStaminaEnemy:			
			_enemyStatus = GameObject.FindWithTag("Enemy").GetComponent<AiMecanimScript>();
			_bar = gameObject.GetComponentInChildren<UISprite>();
			_bar.fillAmount = 1;
			break;
			
		case HUDElements.eTime:
			_label = gameObject.GetComponentInChildren<UILabel>();
			break;
		default: break;
		
		}
		
	}
	#endregion
	
	#region Actualizamos a cada dt.
	void Update () {
		
		switch(_me){
		
		case HUDElements.eLifePlayer:
            if(_playerStatus != null){
			   // The relative value is written straight into fillAmount without any scaling.
			   _bar.fillAmount = _playerStatus.getLifeRelative();
            }
			break;
			
		case HUDElements.eStaminaPlayer:
            if(_playerStatus != null){
			   _bar.fillAmount = _playerStatus.getStaminaRelative();
            }
			break;
			
		case HUDElements.eLifeEnemy:
            if(_enemyStatus != null){
			   _bar.fillAmount = _enemyStatus.getLifeRelative();
            }
			break;
			
		case HUDElements.eStaminaEnemy:
            if(_enemyStatus != null){
			   _bar.fillAmount = _enemyStatus.getStaminaRelative();
            }
			break;
			
		case HUDElements.eTime:
			_label.text = LevelManager.getPTR().getCurrentTime().ToString();
			// Pads single digits with a leading zero: 7 becomes "07", while 45 stays "45".
			_label.text = _label.text.Length < 2 ? 0 + _label.text : _label.text;
			break;
		
		}
		
	}
	#endregion
	
	#region Cuando el usuario toqua el elemento que corresponde culmina en alguna acción por parte del script.
	void OnPress(bool isDown){
		
		if(isDown){ return; }
		
		switch(_me){
			
		case HUDElements.ePause:
			pause();
			break;
			
		default: break;
			
		}
		
	}
	#endregion

    #region Pone el modo de pausa, desactiva la UI de batalla y activa alguna que lo indica
    public void pause()
    {
        // A timeScale of zero freezes time-scaled motion until BotonPopUp sets it back to 1.
        Time.timeScale = 0f;


        Transform parentPlayer = GameObject.FindWithTag("Player").transform;

        // getControlMode() true means the HUDStandard layout is in use, otherwise HUDPro; only
        // that one is hidden.
        if (GameManager.getPtr().getControlMode())
        {
            parentPlayer.Find("HUDStandard").gameObject.SetActive(false);
        }
        else
        {
            parentPlayer.Find("HUDPro").gameObject.SetActive(false);
        }

        panelPause.SetActive(true);
    }
    #endregion
}
