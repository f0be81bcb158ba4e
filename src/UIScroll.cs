using UnityEngine;
public delegate void OnEndCallback();
/// <summary>
/// How path end points are chosen: AUTO, AUTOCLOSED or EXPLICIT.
/// </summary>
public enum eEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT
}

/// <summary>
/// How the GameObject should be oriented along the path. Possibilities: node: orientate it along the nodes. Tangent: orientate along the normal of the curve.
/// </summary>
public enum eOrientationMode
{
    NODE,
    TANGENT
}

/// <summary>
/// Wrap mode. Decides what to do when the GameObject reaches the end (or beginning, if reversed) of the path. 
/// Once: it stops.
/// Loop: it restarts from the beginning.
/// </summary>
public enum eWrapMode { ONCE, LOOP }
