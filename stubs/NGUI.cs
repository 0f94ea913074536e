// Stand-in for NGUI, the Unity add-on that draws the game's 2D interface: only the widget members that the
// game's scripts use. It draws nothing. NGUI's part of sending OnPress and OnClick on a touch is the host's.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);

    /// <summary>Asks the renderer to redraw the widget; there is none here.</summary>
    public void MarkAsChanged() { }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
}
