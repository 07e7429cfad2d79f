/*
 * Fills one blind table row; level 0 marks a break row, which shows dashes for level and ante and
 * puts the given text in the blind column.
 */
using UnityEngine;

public class itemGoldTournaBlind : MonoBehaviour
{
    public UILabel _lblLevel;
    public UILabel _lblBlind;
    public UILabel _lblAnte;
    public UILabel _lblMinute;

    public UISprite _sprBG;
	
    public void SetBlindInfo(int __iLevel, string __strBlind, string __strAnte, uint __Time, int __index)
    {
        if(__iLevel == 0)
        {
            _lblLevel.text = "-";
            _lblBlind.text = __strBlind;
            _lblAnte.text = "-";
        }
        else
        {
            _lblLevel.text = __iLevel.ToString();
            _lblBlind.text = __strBlind;
            _lblAnte.text = __strAnte;
        }
        _lblMinute.text = string.Format("{0}", __Time);

        // Even and odd indexes get two different background colors, striping the list.
        _sprBG.color = __index % 2 == 0 ? Util.TryParseColor("#212645FF") : Util.TryParseColor("#1c1f36");
    }
}
