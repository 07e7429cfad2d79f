/*
 * Cycles the color of a group of NGUI sprites. Start gives them all one color, and every
 * sequnceTime seconds Update starts a TweenColor on each sprite from the current color to the next
 * one. The next color is either random or the next entry of colorChip, wrapping back to the first.
 * startColor is updated to the color the sprites are heading to, so each tween begins where the
 * last one ended.
 */
using UnityEngine;

public class SequenceColorTransfer : MonoBehaviour
{
    public UISprite[] target;
    public Color[] colorChip;
    int colorChipIndex;
    public float sequnceTime;
    public float trancferSpeed;
    float sTime;
    public Color startColor;
    public bool randomColorMode = true;

    // Use this for initialization
    void Start()
    {
        if (randomColorMode)
        { startColor = getRandomRGB(); }
        else
        {
            startColor = colorChip[colorChipIndex];
        }

        for (int i = 0; i < target.Length; i++)
        {
            target[i].GetComponent<UISprite>().color = startColor;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The timer resets to 0 rather than subtracting the period, so any overshoot past
        // sequnceTime in this frame is dropped.
        sTime = sTime + Time.deltaTime;
        if (sTime >= sequnceTime)
        {
            sTime = 0;
            startChange();
        }
    }

    void startChange()
    {
        if (randomColorMode)
        {
            Color randomColor = getRandomRGB();
            for (int i = 0; i < target.Length; i++)
            {
                // Each target sprite needs a TweenColor component. ResetToBeginning restarts the
                // tween from its from color.
                TweenColor tween = target[i].GetComponent<TweenColor>();
                tween.from = startColor;
                tween.to = randomColor;
                tween.enabled = true;
                tween.duration = trancferSpeed;
                tween.enabled = true;
                tween.ResetToBeginning();
            }
            startColor = randomColor;

            return;
        }

        // With one chip or none there is nothing to change to, so no tween starts. With three
        // chips the index runs 0, 1, 2, 0.
        if (colorChip.Length <= 1)
        { return; }
        colorChipIndex = colorChipIndex + 1;
        if (colorChipIndex >= colorChip.Length)
        {
            colorChipIndex = 0;
        }

        Color chipColor = colorChip[colorChipIndex];
        for (int i = 0; i < target.Length; i++)
        {
            TweenColor tween = target[i].GetComponent<TweenColor>();
            tween.from = startColor;
            tween.to = chipColor;
            tween.enabled = true;
            tween.duration = trancferSpeed;
            tween.enabled = true;
            tween.ResetToBeginning();
        }
        startColor = chipColor;
    }

    Color getRandomRGB()
    {
        float aR = Random.Range(0, 1.0f);
        float aG = Random.Range(0, 1.0f);
        float aB = Random.Range(0, 1.0f);
        return new Color(aR, aG, aB);
    }
}
