/// <summary>
/// What the camera of each menu scene and of the fight does with the buttons that the scripts forward to it
/// (AndroidBackButton, BotonMenu, BotonOpciones).
/// </summary>
public interface IManager {
	void pressedLeft(int index);
	void pressedRight(int index);
	void pressedContinue();
	void pressedBack();
}
