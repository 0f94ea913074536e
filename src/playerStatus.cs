using UnityEngine;

/// <summary>
/// Life and stamina of the player's robot, which ElementoHUD's bars show.
/// </summary>
public class playerStatus : MonoBehaviour {

	public float life = 100;
	public float maxLife = 100;
	public float stamina = 100;
	public float maxStamina = 100;

	public float getLifeRelative(){
		return life / maxLife;
	}

	public float getStaminaRelative(){
		return stamina / maxStamina;
	}
}
