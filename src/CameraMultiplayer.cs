/// <summary>
/// Declares camera mouse-or-touch input choices and camera movement modes.
/// </summary>
public enum CameraMouseInputType
{
    LeftMouse,
    RightMouse,
    LeftAndRight,
    MouseScroll,
    MobileTouch,
    All
}

public enum CameraMovementType
{
    Normal,
    Dynamic,
    Towars
}
