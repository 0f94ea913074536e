/*
 * Forwards the control-mode option buttons to the main camera's IManager on release: Basic calls
 * pressedRight(0) and Pro calls pressedLeft(0), while the difficulty buttons and eNone do nothing
 * here.
 */
using UnityEngine;

public class BotonOpciones : MonoBehaviour {

	public enum BotonesOpciones{

        eNone,
        eDifficultBasic,
        eDifficultPro,
        eControlModeBasic,
        eControlModePro
	}

	public BotonesOpciones _yoSoy;
	
	private IManager _cam;

	void Start () {
		_cam = (IManager) Camera.main.gameObject.GetComponent(typeof(IManager));
	}
	
	void OnPress(bool isDown){
		
		if(isDown){ return; }
		
		switch(_yoSoy){

			case BotonesOpciones.eControlModeBasic:
				_cam.pressedRight(0);
				break;

			case BotonesOpciones.eControlModePro:
				_cam.pressedLeft(0);
				break;
				
			default: break;
			
		}

	}
}
