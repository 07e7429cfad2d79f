// The host's part of MainScene for own rooms and private matches (J22, J23): the room popups' toggles,
// labels and password inputs, the social popup's tab names and the gold lobby's table rows, as their
// prefabs hold them, with blank art.
using System;
using UnityEngine;

public partial class PlayerHost
{
    partial void BuildRooms(GameObject[] __screens, GameObject[] __managers)
    {
        PopupManager popups = Array.Find(__managers, go => go.name == "PopupManager").GetComponent<PopupManager>();
        BuildMakeRoom((MakeRoomPopup)popups._makeRoom);
        BuildPassword(popups._secretRoom_Password);

        // The social popup's tab buttons, named by their page (SocialPopup.ePageIndex) as OnClick_Tap reads them.
        SocialPopup social = (SocialPopup)popups._socialPopup;
        social.btn_toggle_friend.name = "0_friend";
        social.btn_toggle_facebook.name = "1_facebook";
        social.btn_toggle_private.name = "2_private";

        // The gold lobby's table rows: a hold'em and an omaha row, each with its own join handlers.
        GoldView_Center center = LobbyPart(__screens[1].GetComponent<LobbyScene>(), 1, typeof(GoldCenterController)).GetComponent<GoldView_Center>();
        SetField(center.GetComponentInChildren<GoldItemControlHoldem>(true), "_RefItem", Row("Item_GoldHoldem", typeof(Item_GoldHoldem)));
        SetField(center.GetComponentInChildren<GoldItemControlOmaha>(true), "_RefItem", Row("Item_GoldOmaha", typeof(Item_GoldOmaha)));
        BuildOFC(__screens);
    }

    // The create-room popup: its game-kind toggles (group 82, named by MakeRoom.GameKind.TYPE), the
    // seat-count toggles (group 83, by MakeRoom.MaxSeat's index) with their labels, the password and the closed stake list.
    static void BuildMakeRoom(MakeRoomPopup __popup)
    {
        GameObject go = __popup.gameObject;
        string[] kinds = { "_toggle_GameKind_Holdem", "_toggle_GameKind_Omaha", "_toggle_GameKind_Private" };
        for (int i = 0; i < kinds.Length; i++)
        {
            UIToggle kind = Part<UIToggle>(go, "GameKind." + i);
            kind.group = 82;
            SetField(__popup, kinds[i], kind);
            SetField(__popup, "_lblList" + kinds[i].Substring(7), Parts<UILabel>(kind.gameObject, "Label", 1));
        }
        UIToggle[] seats = new UIToggle[3];
        for (int i = 0; i < seats.Length; i++)
        {
            seats[i] = Part<UIToggle>(go, "MaxSeat." + i);
            seats[i].group = 83;
        }
        SetField(__popup, "_toggleList_MaxSeat", seats);
        SetField(__popup, "_lblList_MaxSeat", Parts<UILabel>(go, "MaxSeatLabel", 3));
        SetField(__popup, "_lblList_MaxSeat_Selected", Parts<UILabel>(go, "MaxSeatLabelSelected", 3));
        BuildPassword(__popup);
        // The stake list, its curtain and its background start closed, as the stake button opens them together.
        foreach (string closed in new[] { "_obj_Buyin_List_Root", "_obj_Buyin_List_Curtain", "_spr_Buyin_BgList" })
            ((GameObject)FieldOf(__popup, closed)).SetActive(false);
    }

    // A room popup's password: the input (its events wired as it wakes) and the four letters it shows.
    static void BuildPassword(PopupBase __popup)
    {
        GameObject input = Node(__popup.gameObject, "Input_Password");
        UIInput_Event field = input.AddComponent<UIInput_Event>();
        field.label = Part<UILabel>(input, "Label");
        SetField(__popup, "_input_Password", field);
        SetField(__popup, "_lblList_Password_Input", Parts<UILabel>(__popup.gameObject, "Password", 4));
    }
}
