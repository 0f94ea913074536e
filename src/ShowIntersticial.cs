using UnityEngine;

public class ShowIntersticial : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Private and never called here, so it's invoked by name; renaming it breaks that.
	/// </summary>
	void OnClick()
	{
		Singletone<StartAppManager>.instance.mostrarAD ();
	}
	
}
