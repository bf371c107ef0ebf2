/*
 * Lays out two UI rects side by side each frame, centred on their anchor with spaceBetween between
 * them.
 */
using UnityEngine;

public class DynamicAdjuster : MonoBehaviour {

    public RectTransform leftSide;
    public RectTransform rightSide;
    public float spaceBetween;

    void Adjust()
    {
        // Widths 100 and 80 with a gap of 20 give a total of 200. With centred pivots, left goes
        // to x -50 and right to x 60.
        float totalWidth = leftSide.rect.width + spaceBetween + rightSide.rect.width;
        leftSide.anchoredPosition = new Vector2(-(totalWidth * 0.5f) + (leftSide.rect.size.x * 0.5f), leftSide.anchoredPosition.y);
        rightSide.anchoredPosition = new Vector2((totalWidth * 0.5f) - (rightSide.rect.size.x * 0.5f), rightSide.anchoredPosition.y);
    }

    // Update is called once per frame
    void Update()
    {
        Adjust();
    }
}
