/*
 * Each frame centers a text rect and a coin rect as one row, after Start sets the text width and
 * caches the coin width.
 */
using UnityEngine;

public class Adjuster : MonoBehaviour {
	public RectTransform bg;
	public RectTransform coin;
	public RectTransform text;

	public float customTextWidth;

	public float totalWidth;

	public float coinWidth;

	public float offsetX;

	void Start () {
		coinWidth = coin.rect.width;

		text.sizeDelta = new Vector2(customTextWidth,text.rect.size.y);
	}

	void adjustSize()
	{
		// Text 100, coin 20 and offset 10 give total 130, text x -15, coin x 55.
		totalWidth = text.rect.width + coinWidth + offsetX;

		text.anchoredPosition = new Vector2(- totalWidth * 0.5f + text.rect.size.x * 0.5f,0);

		coin.anchoredPosition = new Vector2(totalWidth * 0.5f - coin.rect.size.x * 0.5f,6);
	}

	void Update () {
		adjustSize ();
	}
}
