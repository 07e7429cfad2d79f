/// <summary>
/// Execute calls DoLocalization on each registered item, so every label takes its localized text
/// again.
/// </summary>
public class ObserverType_Localization_UILabel : ObserverBase<ObserverType_Localization_UILabel,ObserverItem_Localization_UILabel> {

    public override void Execute()
    {
        int iMax = _listObserverItem.Count;
        for (int i = 0; i < iMax; ++i)
        {
            _listObserverItem[i].DoLocalization();
        }
    }
}
