/*
 * Each frame moves the bottom text sideways to half the top text's width, keeping its vertical
 * position.
 */
using UnityEngine;

public class BestTextAdjuster : MonoBehaviour {
	public RectTransform topText;
	public RectTransform bottomText;


	void AdjustSize()
	{
		bottomText.anchoredPosition = new Vector2(topText.rect.width / 2, bottomText.anchoredPosition.y);
	}

	void Update () {
		AdjustSize ();
	}
}
