/// <summary>
/// Declares spline callbacks for node arrival and leaving by index, and for path end, plus
/// endpoint, orientation and wrap modes.
/// </summary>
public delegate void OnNodeArrivalCallback(int idxArrival, SplineNode nodeArrival);

public delegate void OnNodeLeavingCallback(int idxLeaving, SplineNode nodeLeaving);

public delegate void OnPathEndCallback();

public enum eEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT
}

public enum eOrientationMode
{
    NODE,
    TANGENT
}

public enum eWrapMode
{
    ONCE,
    LOOP
}
