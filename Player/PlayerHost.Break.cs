// The host's part of the tournament break (J29): what the break popup's prefab holds (its top bar's tabs,
// the content pane's player-info and memory-game prefabs and their parent), the memory game's card and
// ranking button, and the break ranking popup's list, with blank art.
using UnityEngine;

public partial class PlayerHost
{
    partial void BuildBreak(GameObject[] __screens, GameObject[] __managers)
    {
        GameSceneManager scene = __screens[2].GetComponent<GameSceneManager>();
        PopupBreakTime popup = ((GameObject)FieldOf(scene, "_refPopupBreakTime")).GetComponent<PopupBreakTime>();

        // The top bar (found by its name when a game restarts): a tab for the player info and one
        // for the memory game, in the order RefreshUI indexes them.
        popup._TopBreakTime.gameObject.name = "TopBreakTime";
        popup._TopBreakTime._Buttons = new TopBreakTime.CButton[2];
        string[] tabs = { "btn_UserInfo", "btn_MiniGame" };
        for (int i = 0; i < tabs.Length; i++)
        {
            GameObject tab = Node(popup._TopBreakTime.gameObject, tabs[i]);
            tab.AddComponent<UIEventTrigger>();
            popup._TopBreakTime._Buttons[i] = new TopBreakTime.CButton { _BtnImages = tab.AddComponent<UISprite>(), _OnOffStroks = Part<UISprite>(tab, "Stroke"), _BtnLabel = Part<UILabel>(tab, "Label") };
        }

        // The content pane's prefabs and the memory game's parent (found by its name).
        ContentsBreakTime contents = popup._ContentsBreakTime;
        contents._parent_Tourna_MiniGame = Node(contents.gameObject, "Parent_MiniGame").transform;
        contents._parent_Tourna_UserInfo = Node(contents.gameObject, "Parent_UserInfo").transform;
        GameObject info = Prefab("Tourna_UserInfo", typeof(Tourna_UserInfo));
        // Its play-style radar: the graph, and a legend icon per trend (ProfileRadar.eTREND).
        GameObject radar = Prefab("ProfileRadarGraph", typeof(ProfileRadar));
        radar.AddComponent<WhereMyGames.Graphing.WMG_Radar_Graph>();
        IconBottom[] icons = new IconBottom[System.Enum.GetValues(typeof(ProfileRadar.eTREND)).Length];
        for (int i = 0; i < icons.Length; i++)
        {
            GameObject icon = Node(radar, "Icon" + i);
            icons[i] = new IconBottom { ON = Node(icon, "On"), LABEL = Node(icon, "Label"), OFF = Node(icon, "Off") };
        }
        radar.GetComponent<ProfileRadar>()._IconBottom = icons;
        info.GetComponent<Tourna_UserInfo>()._refProfileRadarGraph = radar;
        contents._refTourna_UserInfo = info;

        // The memory game: its card prefab, and the ranking button (the collider the game switches)
        // whose click asks for the ranking.
        GameObject game = Prefab("Tourna_MiniGame", typeof(Tourna_MiniGame));
        Tourna_MiniGame mini = game.GetComponent<Tourna_MiniGame>();
        SetField(mini, "miniGameCard", Prefab("Tourna_MiniGameCard", typeof(Tourna_MiniGameCard), typeof(UIWidget)).GetComponent<Tourna_MiniGameCard>());
        ((BoxCollider)FieldOf(mini, "BcRanking")).gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(mini, "clickRanking"));
        contents._refTourna_MiniGame = game;

        // The break ranking popup's list: a scroll view whose wrapper spawns a row per player.
        PopupManager popups = System.Array.Find(__managers, m => m.name == "PopupManager").GetComponent<PopupManager>();
        Tourna_BreakRankingPopup ranking = (Tourna_BreakRankingPopup)popups._tournaBreakRankingPopup;
        ranking._scrViewRanking = WrapperList<Tourna_ScrollViewRanking>(ranking.gameObject, typeof(itemTourna_BreakRanking));
    }

    // A list of rows in a scroll view (an ADUI_Wrapper_ScrollView): its wrapper spawns a row per
    // entry from the row prefab (a sprite, its sliding content, the row script).
    static T WrapperList<T>(GameObject __parent, System.Type __row) where T : Component
    {
        GameObject scroll = ScrollView(__parent, "ScrollView");
        T list = Script<T>(scroll);
        SetField(list, "_scrWrapper", Wrapper(scroll));
        GameObject row = EngineHost.NewPrefab(__row.Name);
        row.AddComponent<UISprite>();
        Node(row, "Content");
        SetField(list, "_refScrItem", row.AddComponent(__row));
        return list;
    }
}
