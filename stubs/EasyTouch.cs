// Stand-in for EasyTouch, the Unity add-on behind the on-screen joystick and buttons: only the members that
// KeyComboMngr uses, and the move that the host makes with the stick.
using System;
using UnityEngine;

public class MovingJoystick
{
    public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
    public static event Action<MovingJoystick> On_JoystickMove;
    public static event Action<MovingJoystick> On_JoystickMoveEnd;

    /// <summary>The host's part: the stick moves to the axis and is let go.</summary>
    public void Move(Vector2 axis)
    {
        if (On_JoystickMove != null) { On_JoystickMove(new MovingJoystick { joystickAxis = axis }); }
        if (On_JoystickMoveEnd != null) { On_JoystickMoveEnd(new MovingJoystick()); }
    }
}

public class EasyButton : MonoBehaviour
{
    public static event Action<string> On_ButtonDown;

    void OnPress(bool isDown)
    {
        if (isDown && On_ButtonDown != null) { On_ButtonDown(name); }
    }
}
