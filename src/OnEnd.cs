/*
 * Declares a parameterless end callback plus endpoint, orientation and wrap mode choices.
 */
using UnityEngine;

public delegate void OnEndCallback();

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
