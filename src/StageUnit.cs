/*
 * A stage button that, on release, sends SelectionStageChange with its index to its grandparent.
 * ChangeSprite sets every button state sprite to either the normal or the highlighted name, so
 * hovering or pressing the button cannot show a different image.
 */
using UnityEngine;

public class StageUnit : MonoBehaviour {

	public int index = 0;

    private UISprite mySprite;
    private UIButton myButton;

	private bool isSelected = false;
    private bool isInitialized = false;

    private string nameNormal = "Selection_Stage";
    private string nameSelected = "Selection_StageON";

    void Awake(){
        mySprite = GetComponent<UISprite>();
        myButton = GetComponent<UIButton>();
    }

	#region Cuando se detecta un toque en el boton corrspondiente.
	void OnPress(bool isPressed){
		if(enabled && !isPressed){
			isSelected = true;
			transform.parent.parent.SendMessage("SelectionStageChange", index);
		}
	}
	#endregion
	
	#region Una vez inicializado, se fija si ese boton puede ser apretado, pues si no permite jugar, no puede seleccionar el boton.
	void Update () {
        // Runs once, on the first Update; when getModeGame() is false the button and its collider
        // are disabled, which keeps the stage fixed to the one preselected.
        if(!isInitialized){
            if(!GameManager.getPtr().getModeGame()){
                GetComponent<UIButton>().isEnabled = false;
                GetComponent<UIButton>().collider.enabled = false;
            }
        isInitialized = true;
        }
	}
	#endregion
	
    #region Indica si ese boton fue seleccionado
	public bool IsSelected(){
		return isSelected;
	}

    /// <summary>
    /// The parameter hides the isSelected field, which this method leaves unchanged.
    /// </summary>
    public void ChangeSprite(bool isSelected){

        // Disabled buttons keep their sprites untouched.
        if(!GetComponent<UIButton>().isEnabled){return;}

        string nameAux = isSelected ? nameSelected : nameNormal;

        mySprite.spriteName = nameAux;
        mySprite.MarkAsChanged();
        myButton.normalSprite = nameAux;
        myButton.hoverSprite = nameAux;
        myButton.pressedSprite = nameAux;
        myButton.disabledSprite = nameAux;
    }
	#endregion
}
