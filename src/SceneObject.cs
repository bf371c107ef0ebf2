using UnityEngine;

/// <summary>
/// Marks a course's scene child that ThemeManager rests on the ground: its bottom edge goes to targetPosition,
/// measured from the course's y.
/// </summary>
public class SceneObject : MonoBehaviour
{
	public float targetPosition;
}
