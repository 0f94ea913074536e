/*
 * Sets up the mech selection screen: indexes the mech buttons, picks an enemy and a player skin
 * according to the game mode, and keeps the face sprites, names and hover markers in step with the
 * chosen indexes. CharacterUnit buttons report taps back through SelectionChange, which stores the
 * skin in GameManager and saves at once.
 */
using UnityEngine;
using System;

public class CharacterSelect : MonoBehaviour {

	public GameObject spriteP1;
	public GameObject spriteP2;
	public GameObject spriteP1P2;
	
	public UISprite spriteFaceP1;
	public UISprite spriteFaceP2;

	public UILabel nameP1;
	public UILabel nameP2;

	public GameObject mechas;
	public GameObject[] internalList;

	private bool p1PlayerSelected = false;
	private bool p1AISelected = false;
	
	private bool p2PlayerSelected = false;
	private bool p2AISelected = false;

	private int p1HoverIndex = 0;
	private int p2HoverIndex = 0;
    private bool startingStageSelect = false;

    #region Inicializamos algunas variables que necesitamos para la selección de robots.
    void Start () {

		int indicesListaMechas = 0;
		
		UISprite[] sprites = mechas.GetComponentsInChildren<UISprite>();
		
		// Each child sprite must carry a CharacterUnit; its order in the hierarchy becomes the
		// index shared by internalList, the sprite names and _mechasNames.
		internalList = new GameObject[sprites.Length];
		
		foreach(UISprite us in sprites){
			us.GetComponent<CharacterUnit>().index = indicesListaMechas;
			internalList[indicesListaMechas++] = us.gameObject;
		}

        // With getModeGame() true the enemy is random among 15 mechs (Range's upper bound is
        // exclusive, giving 0 to 14); otherwise it is the last unlocked one, so 4 unlocks give
        // index 3 and face sprite "04".
        if (GameManager.getPtr().getModeGame())
        {
            p2HoverIndex = UnityEngine.Random.Range(0, 15);
        }
        else
        {
            p2HoverIndex = GameManager.getPtr().getUnlocksEnemies() - 1;
        }

        GameManager.getPtr()._indexEnemySelected = p2HoverIndex;
        // Sprite names are the one-based index padded to two digits, so index 0 becomes "01".
        spriteFaceP2.spriteName = (p2HoverIndex+1).ToString("00");
        spriteFaceP2.MarkAsChanged();
        nameP2.text = GameManager.getPtr()._mechasNames[p2HoverIndex];

        p2AISelected = true;
        p2PlayerSelected = false;
		
        p1HoverIndex = 0;

        if (GameManager.getPtr().getModeGame())
        {
            // Exclusive upper bound: with 3 unlocked skins this yields 0, 1 or 2.
            p1HoverIndex = UnityEngine.Random.Range(0, GameManager.getPtr().getUnlocksSkins());
        }
        else
        {
            p1HoverIndex = GameManager.getPtr()._indexSkinSelected;
        }

        GameManager.getPtr()._indexSkinSelected = p1HoverIndex;
        spriteFaceP1.spriteName = (p1HoverIndex + 1).ToString("00");
        spriteFaceP1.MarkAsChanged();
        nameP1.text = GameManager.getPtr()._mechasNames[p1HoverIndex];

		// Marks player one as chosen and saves the initial skin.
		SelectionChange(p1HoverIndex);
	}
	#endregion
	
	#region Corre cada dt, se fija cual había seleccionado
	void Update () {
		// When both players hover the same mech, one combined marker replaces the two separate
		// ones; each marker sits 0.04 units above the mech's button.
		if(p1HoverIndex == p2HoverIndex){
			spriteP1P2.transform.position = internalList[p1HoverIndex].transform.position + new Vector3(0,0.04f,0);
			
			if(spriteP1.activeSelf){ spriteP1.SetActive(false); }
			if(spriteP2.activeSelf){ spriteP2.SetActive(false); }
			if(!spriteP1P2.activeSelf){ spriteP1P2.SetActive(true); }
		}else{
			
			spriteP1.transform.position = internalList[p1HoverIndex].transform.position + new Vector3(0,0.04f,0);
			spriteP2.transform.position = internalList[p2HoverIndex].transform.position + new Vector3(0,0.04f,0);
			
			if(!spriteP1.activeSelf){ spriteP1.SetActive(true); }
			if(!spriteP2.activeSelf){ spriteP2.SetActive(true); }
			if(spriteP1P2.activeSelf){ spriteP1P2.SetActive(false); }
		}
		
		// Refreshes the face and name whenever the face sprite name differs from the mech's entry
		// in _mechasNames.
		if(spriteFaceP1.spriteName != GameManager.getPtr()._mechasNames[p1HoverIndex]){
			spriteFaceP1.spriteName = (p1HoverIndex + 1).ToString("00");
			spriteFaceP1.MarkAsChanged();
			nameP1.text = GameManager.getPtr()._mechasNames[p1HoverIndex];
		}
		
		if(spriteFaceP2.spriteName != GameManager.getPtr()._mechasNames[p2HoverIndex]){
			spriteFaceP2.spriteName = (p2HoverIndex + 1).ToString("00");
			spriteFaceP2.MarkAsChanged();
			nameP2.text = GameManager.getPtr()._mechasNames[p2HoverIndex];
		}
	}
	#endregion

	#region Concretamente elige el robot (Nombre, Cara, etc...)
	public void SelectionChange(int _index){
		p1HoverIndex = _index;

		GameManager.getPtr()._indexSkinSelected = p1HoverIndex;

		p1AISelected = false;
		p1PlayerSelected = true;

        // Saves on every change, so the last skin picked is kept after leaving the screen.
        GameManager.getPtr().saveData();

        Debug.Log("Selection Change - Index: "+p1HoverIndex);
        Debug.Log("Selection Change - Player1: " + GameManager.getPtr()._mechasNames[p1HoverIndex] + ", Player2: " + GameManager.getPtr()._mechasNames[p2HoverIndex]);
	}
	#endregion
}
