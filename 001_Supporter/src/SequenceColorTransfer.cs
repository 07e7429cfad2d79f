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
            // With random mode off colorChip must hold at least one entry.
            startColor = colorChip[colorChipIndex];
        }

        for (int i = 0; i < target.Length; i++)
        {
            // Every target needs a TweenColor component too, used by startChange.
            target[i].GetComponent<UISprite>().color = startColor;
        }
    }

    // Update is called once per frame
    void Update()
    {
        sTime = sTime + Time.deltaTime;
        // Each period of sequnceTime seconds starts one tween from the current colour to the next.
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
            Color aa = getRandomRGB();
            for (int i = 0; i < target.Length; i++)
            {
                TweenColor aaa = target[i].GetComponent<TweenColor>();
                aaa.from = startColor;
                aaa.to = aa;
                aaa.enabled = true;
                aaa.duration = trancferSpeed;
                aaa.enabled = true;
                // Restarting from the beginning replays the tween with the new from and to values.
                aaa.ResetToBeginning();
            }
            // The new colour becomes the start of the next tween, so colour changes chain without
            // jumping.
            startColor = aa;

            return;
        }

        // With zero or one chip there is nothing to cycle to.
        if (colorChip.Length <= 1)
        { return; }
        colorChipIndex = colorChipIndex + 1;
        if (colorChipIndex >= colorChip.Length)
        {
            colorChipIndex = 0;
        }

        Color aa2 = colorChip[colorChipIndex];
        for (int i = 0; i < target.Length; i++)
        {
            TweenColor aaa = target[i].GetComponent<TweenColor>();
            aaa.from = startColor;
            aaa.to = aa2;
            aaa.enabled = true;
            aaa.duration = trancferSpeed;
            aaa.enabled = true;
            aaa.ResetToBeginning();
        }
        startColor = aa2;
    }

    Color getRandomRGB()
    {
        // Alpha stays at 1; only RGB is random.
        float aR = Random.Range(0, 1.0f);
        float aG = Random.Range(0, 1.0f);
        float aB = Random.Range(0, 1.0f);
        Color tr = new Color(aR, aG, aB);
        return tr;
    }
}
