using UnityEngine;

/// <summary>
/// Handler with no arguments, invoked when a state changes.
/// </summary>
public delegate void OnStateChangeHandler();
