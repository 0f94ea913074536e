/*
 * A mech button that, on release while enabled, sends SelectionChange with its index (assigned by
 * CharacterSelect.Start) to its grandparent object.
 */
using UnityEngine;

public class CharacterUnit : MonoBehaviour {

	public int index = 0;
	private bool isSelected = false;

	#region Cuando se detecta un toque en el boton corrspondiente.
	void OnPress(bool isPressed){
		if(enabled && !isPressed){
			isSelected = true;
			transform.parent.parent.SendMessage("SelectionChange", index);
		}
	}
	#endregion
	
	#region Indica si ese boton fue seleccionado.
	public bool IsSelected(){
		return isSelected;
	}
	#endregion
}
