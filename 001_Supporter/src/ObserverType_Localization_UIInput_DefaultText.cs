/// <summary>
/// Execute calls DoLocalization on each registered item, refreshing every input field's default
/// text; the item count is read once before the loop.
/// </summary>
public class ObserverType_Localization_UIInput_DefaultText : ObserverBase<ObserverType_Localization_UIInput_DefaultText, ObserverItem_Localization_UIInput_DefaultText>
{

    public override void Execute()
    {
        int iMax = _listObserverItem.Count;
        for (int i = 0; i < iMax; ++i)
        {
            _listObserverItem[i].DoLocalization();
        }
    }

   
}
