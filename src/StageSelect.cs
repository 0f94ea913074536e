/*
 * Runs the stage selection screen: indexes the StageUnit buttons, preselects a stage according to
 * the game mode, and each frame keeps the preview sprite, labels and button highlights in step
 * with pHoverIndex. StageUnit buttons report taps through SelectionStageChange, which stores the
 * stage in GameManager and opens stagePanel.
 */
using UnityEngine;

public class StageSelect : MonoBehaviour {

	public UISprite spriteStage;
	
	public UILabel stageName;
	public UILabel stageNumber;

	public GameObject stages;
	public GameObject[] internalList;
	
	public GameObject stagePanel;
	
	private int pHoverIndex = 0;

    #region Inicializamos algunas variables que necesitamos para la selección de escenarios
    void Start () {

		int indicesListaEscenarios = 0;
		
		UISprite[] sprites = stages.GetComponentsInChildren<UISprite>();
		
		internalList = new GameObject[sprites.Length];
		
		foreach(UISprite us in sprites){
			us.GetComponent<StageUnit>().index = indicesListaEscenarios;
			internalList[indicesListaEscenarios++] = us.gameObject;
		}
		
		if(GameManager.getPtr().getModeGame()) {
			// Exclusive upper bound: with 4 unlocked rings this yields 0..3.
			pHoverIndex = UnityEngine.Random.Range(0, GameManager.getPtr().getUnlocksRings());
		} else {
			// Otherwise the last unlocked ring is preselected, so 4 unlocks give index 3, sprite
			// "04" and the label "stage 4".
			pHoverIndex = GameManager.getPtr().getUnlocksRings() - 1;
		}
		
		GameManager.getPtr()._indexScenarioSelected = pHoverIndex;
		spriteStage.spriteName = (pHoverIndex+1).ToString("00");
		spriteStage.MarkAsChanged();
		
		stageNumber.text = "stage " + (pHoverIndex + 1).ToString("0");
		stageName.text = GameManager.getPtr()._stagesNames[pHoverIndex];

        for(int i=0; i < internalList.Length; i++){
            // Only the selected unit receives true; StageUnit ignores the message on disabled
            // buttons.
            internalList[i].SendMessage("ChangeSprite", (i == pHoverIndex));
        }
	}
	#endregion
	
	#region Corre cada TimeElapsed
	void Update () {
				
		// The labels and sprite are rebuilt only when the shown name no longer matches the stage
		// at pHoverIndex.
		if(stageName.text != GameManager.getPtr()._stagesNames[pHoverIndex]){

			spriteStage.spriteName = (pHoverIndex+1).ToString("00");
			spriteStage.MarkAsChanged();
			
			stageNumber.text = "stage " + (pHoverIndex + 1).ToString("0");
			stageName.text = GameManager.getPtr()._stagesNames[pHoverIndex];
		}

        // Highlights are sent again every frame, so they follow any change of index at once.
        for(int i=0; i < internalList.Length; i++){
            internalList[i].SendMessage("ChangeSprite", (i == pHoverIndex));
        }
	}
	#endregion
	
	#region Concretamente selecciona el escenario (Nombre, Sprite, etc...)
	public void SelectionStageChange(int _index){
		pHoverIndex = _index;
		GameManager.getPtr()._indexScenarioSelected = pHoverIndex;
        
		stagePanel.SetActive(true);
		Debug.Log("Stage Change - Index: "+pHoverIndex+" - Stage: "+GameManager.getPtr()._stagesNames[pHoverIndex]);
	}
	#endregion
}
