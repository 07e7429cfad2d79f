/*
 * Holds a key and an input field; DoLocalization sets the field's default text from StringPack.
 */
using System.Text;

public class ObserverItem_Localization_UIInput_DefaultText
{

    /*Localization*/
    public string strKey;
    public UIInput uiInput;

    public void DoLocalization()
    {
        uiInput.defaultText = StringPack.GetString(strKey);
    }
}
