/*
 * Holds a key and a label; DoLocalization sets the label text from StringPack.
 */
using System.Text;

public class ObserverItem_Localization_UILabel {

    /*Localization*/
    public string strKey;
    public UILabel lbl;

    public void DoLocalization()
    {
        lbl.text = StringPack.GetString(strKey);
    }
}
