/*
 * Serializable group of GameObject references so Unity shows and assigns them together in the
 * Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Buttons {

	public GameObject defaultButton;
	public GameObject urbanButton;
	public GameObject egyptButton;
	public GameObject mexicoButton;
	public GameObject antarcticaButton;
	public GameObject marsButton;
	public GameObject jellyButton;
}
