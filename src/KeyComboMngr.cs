/*
 * Records recent directional and attack inputs from the EasyTouch joystick and buttons or from
 * keyboard keys as strings in keyPressed, and lets callers test that buffer against a combo with
 * Check. The buffer clears when it fills up, when allowedTimeBetweenButtons passes with no new
 * input, or when Check succeeds. Button names are mapped according to the control mode, which is
 * read on the first LateUpdate.
 */
using UnityEngine;

public class KeyComboMngr : MonoBehaviour {

	/// <summary>
	/// The buffer is cleared once all 10 slots are used, so a combo can be at most 10
	/// entries long.
	/// </summary>
	public string[] keyPressed = new string[10];
	/// <summary>
	/// Seconds allowed between inputs before the buffer is cleared.
	/// </summary>
	public float allowedTimeBetweenButtons = 0.5f;

	/// <summary>
	/// Next free slot in keyPressed, which is also the count of inputs since the last reset.
	/// </summary>
	private int currentIndex;
	private float timeLastButtonPressed;
	
	/// <summary>
	/// True when getControlMode() is false, which selects the separate left and right button names.
	/// </summary>
	private bool _proController = false;
	private bool isInitialized = false;

	#region Joystic Variables
	private float joystickValueXPrev= 0.0f;
	private float joystickValueYPrev= 0.0f;
	#endregion

	#region Reset the keyPressed buttons.
	private void ResetKeyPressedButtons(){
		for(int i =0; i < keyPressed.Length ; i++){ keyPressed[i] = string.Empty; }
	}
	#endregion
	
	#region Main function, call it to tell the Script to check if certain combo was pressed.
	//Returns true if the combo was done correctly.
	//Returns false if it is not.
	public bool Check(string[] combo){
		
		bool comboComplete = false;
		// Only slots up to the combo's length are compared, so a buffer of Down, Right, Jab, Guard
		// also matches the combo Down, Right, Jab; an empty buffer never matches.
		if(currentIndex > 0){
			comboComplete = true;
			for(int i =0; i < combo.Length ; i++){
				if(combo[i] != keyPressed[i]){
					comboComplete = false;
				}
			}
		}

		// A match uses up the input, so the same sequence cannot trigger twice.
		if(comboComplete){
			currentIndex = 0;
			ResetKeyPressedButtons();
		}
		
		return comboComplete;
	}
	#endregion

	void Start () {
		currentIndex = 0;
		timeLastButtonPressed = 0;
		
		ResetKeyPressedButtons();
	}

	#region Events from EasyTouch
	void OnEnable(){
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
		EasyButton.On_ButtonDown += On_ButtonDown;
	}
	
	void OnDisable(){
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
		EasyButton.On_ButtonDown -= On_ButtonDown;
	}
	
	/// <summary>
	/// Unsubscribes again on destroy; removing a handler that is not subscribed has no effect on a
	/// C# event.
	/// </summary>
	void OnDestroy(){
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
		EasyButton.On_ButtonDown -= On_ButtonDown;
	}
	#endregion
	
	#region Joystick events
	void On_ButtonDown (string buttonName) {
		bool buttonIdentified = false;
		// A buffer that filled up since LateUpdate's reset starts over here, as LateUpdate would.
		if(currentIndex == keyPressed.Length){ currentIndex = 0; ResetKeyPressedButtons(); }

		if(_proController){
			switch(buttonName){
			
			case "ButtonGuard":
				keyPressed[currentIndex] = "Guard";
				buttonIdentified = true;
				break;
			
			case "ButtonHookI":
				keyPressed[currentIndex] = "HookI";
				buttonIdentified = true;
				break;
			
			case "ButtonHookD":
				keyPressed[currentIndex] = "HookD";
				buttonIdentified = true;
				break;
			
			case "ButtonUpperCutI":
				keyPressed[currentIndex] = "UpperCutI";
				buttonIdentified = true;
				break;
			
			case "ButtonUpperCutD":
				keyPressed[currentIndex] = "UpperCutD";
				buttonIdentified = true;
				break;
			
			case "ButtonJabI":
				keyPressed[currentIndex] = "JabI";
				buttonIdentified = true;
				break;
			
			case "ButtonJabD":
				keyPressed[currentIndex] = "JabD";
				buttonIdentified = true;
				break;
			
			default:
				break;
			
			}
		}else{
			switch(buttonName){
			
			case "ButtonGuard":
				keyPressed[currentIndex] = "Guard";
				buttonIdentified = true;
				break;
				
			case "ButtonHook":
				keyPressed[currentIndex] = "Hook";
				buttonIdentified = true;
				break;
				
			case "ButtonUpperCut":
				keyPressed[currentIndex] = "UpperCut";
				buttonIdentified = true;
				break;
				
			case "ButtonJab":
				keyPressed[currentIndex] = "Jab";
				buttonIdentified = true;
				break;
				
			default:
				break;
				
			}
		}
	
		// Unknown button names neither fill a slot nor refresh the timeout.
		if(buttonIdentified){
			timeLastButtonPressed = Time.time;
			currentIndex++;
		}
	}

	void On_JoystickMove(MovingJoystick move){

		bool joystickMoved = false;
		// A buffer that filled up since LateUpdate's reset starts over here, as LateUpdate would.
		if(currentIndex == keyPressed.Length){ currentIndex = 0; ResetKeyPressedButtons(); }

		// Each direction registers only when its axis crosses 0.8 from below, so holding the stick
		// gives one entry; if two axes cross in the same event, the later assignment wins and only
		// one slot is used.
		if(move.joystickAxis.x > 0.8f && joystickValueXPrev < 0.8f){
			keyPressed[currentIndex] = "Right";
			joystickMoved = true;
		}
		if(move.joystickAxis.x < -0.8f && joystickValueXPrev > -0.8f){
			keyPressed[currentIndex] = "Left";
			joystickMoved = true;
		}
		if(move.joystickAxis.y > 0.8f && joystickValueYPrev < 0.8f){
			keyPressed[currentIndex] = "Up";
			joystickMoved = true;
		}
		if(move.joystickAxis.y < -0.8f && joystickValueYPrev > -0.8f){
			keyPressed[currentIndex] = "Down";
			joystickMoved = true;
		}
		
		joystickValueXPrev = move.joystickAxis.x;
		joystickValueYPrev = move.joystickAxis.y;
		
		if(joystickMoved) {
			timeLastButtonPressed = Time.time;
			currentIndex++;
		}
		
	}

	void On_JoystickMoveEnd(MovingJoystick move){
		joystickValueXPrev = move.joystickAxis.x;
		joystickValueYPrev = move.joystickAxis.y;
        // Releasing the stick restarts the timeout window without adding an entry.
        timeLastButtonPressed = Time.time;
	}
	#endregion

	void LateUpdate () {

		// The first LateUpdate only reads the control mode and skips input.
		if(!isInitialized){
            _proController = !GameManager.getPtr().getControlMode();

			isInitialized = true;
			Debug.Log("ComboMngr Inicializado.");
			return;
		}

		bool anyKeyPressed = false;

		// Example: with allowedTimeBetweenButtons at 0.5 and the last input at 2.0 s, the buffer
		// clears on the first frame after 2.5 s.
		if((Time.time > timeLastButtonPressed + allowedTimeBetweenButtons && currentIndex > 0) || currentIndex == keyPressed.Length){
			currentIndex = 0;
			ResetKeyPressedButtons();
		}

		#region Input true keyboard keys
		if(Input.GetKeyDown(KeyCode.A)){
			keyPressed[currentIndex] = "Left";
			anyKeyPressed = true;
		}
		if(Input.GetKeyDown(KeyCode.D)){
			keyPressed[currentIndex] = "Right";
			anyKeyPressed = true;
		}
		if(Input.GetKeyDown(KeyCode.W)){
			keyPressed[currentIndex] = "Up";
			anyKeyPressed = true;
		}
		if(Input.GetKeyDown(KeyCode.S)){
			keyPressed[currentIndex] = "Down";
			anyKeyPressed = true;
		}
		if(Input.GetKeyDown(KeyCode.R)){
			keyPressed[currentIndex] = "Jab";
			anyKeyPressed = true;
		}
		if(Input.GetKeyDown(KeyCode.E)){
			keyPressed[currentIndex] = "UpperCut";
			anyKeyPressed = true;
		}
		if(Input.GetKeyDown(KeyCode.T)){
			keyPressed[currentIndex] = "Hook";
			anyKeyPressed = true;
		}
		if(Input.GetKeyDown(KeyCode.F)){
			keyPressed[currentIndex] = "Guard";
			anyKeyPressed = true;
		}
		#endregion

		// Several keys pressed in one frame overwrite the same slot, and the index advances only
		// once.
		if(anyKeyPressed){
			timeLastButtonPressed = Time.time;
			currentIndex++;
		}
	}
}
