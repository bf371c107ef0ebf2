using UnityEngine;

public class Adjuster1 : MonoBehaviour {
	public RectTransform bg;
	public RectTransform coin;
	public RectTransform text;

	public float customTextWidth;

	public float totalWidth;

	public float coinWidth;

	public float offsetX;

	void Start () {
		// Coin width is read only once here, while adjustSize places the coin by its live width.
		coinWidth = coin.rect.width;

		// Text width is fixed once before the first Update, so every layout pass starts from
		// customTextWidth.
		text.sizeDelta = new Vector2(customTextWidth,text.rect.size.y);
	}

	void adjustSize()
	{
		totalWidth = text.rect.width + coinWidth + offsetX;

		// With text 100, coin 40 and offsetX 10, totalWidth is 150, text sits at -25 and coin at
		// 55, leaving a 10-unit gap.
		text.anchoredPosition = new Vector2(- totalWidth * 0.5f + text.rect.size.x * 0.5f,0);

		coin.anchoredPosition = new Vector2(totalWidth * 0.5f - coin.rect.size.x * 0.5f,16);
	}

	void Update () {
		adjustSize ();
	}
}
