using UnityEngine;

public class BlinkSprite : MonoBehaviour {

	public float speed = 3.0f; //Command line to blinking speed

    private UISprite mySprite;

	private Color origColor;
	private Color colorAux;

    bool isBlinking = true;

	// Use this for initialization
	void Awake (){
        mySprite = GetComponent<UISprite>();

		origColor = mySprite.color;
		colorAux = origColor;
        isBlinking = true;
	}

    void Start()
    {
    	colorAux = origColor;
        isBlinking = true;
    }
	
	// Update is called once per frame
	void Update () {
		if(isBlinking){
			// Creates a ping pong effect for the color
			colorAux.a = (Mathf.Sin(Mathf.PingPong(Time.time*speed, Mathf.PI))+1)*0.5f;

			// Changes the sprite color
			mySprite.color = colorAux;
		}
	}

	/// <summary>
	/// Restores the original alpha as well. Only Awake and Start turn blinking on again.
	/// </summary>
	public void StopBlink(){
		isBlinking = false;
		mySprite.color = origColor;
	}
}
