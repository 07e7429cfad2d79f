// The host's part of MainScene for the OFC table (J25): the table screen's OFC prefab (refOFCGameScene) as the
// code reads it: OFCGame with its UserManager (three OFC seats, their score boards and dealer positions), each
// seat's sit button and card area (13 board cards, the hand with its sort buttons, the row labels) and the OFC
// buttons (away with its panel of reasons, wait list, auto-move, confirm, under, add-on), with blank art.
using UnityEngine;

public partial class PlayerHost
{
    // Called from BuildRooms: the OFC table is one more table a table connect can open (the OFC tournament's).
    static void BuildOFC(GameObject[] __screens)
    {
        GameObject game = EngineHost.NewPrefab("OFCGame");
        OFCGame ofc = game.AddComponent<OFCGame>();
        ofc.enabled = false;
        UserManager users = Part<UserManager>(game, "UserManager");
        EventOFCButtonController buttons = Part<EventOFCButtonController>(game, "EventOFCButtonController");
        ofc._UserManager = users;
        ofc._ButtonController = buttons;
        users._EvtButtonController = buttons;
        buttons._UserManager = users;
        users._objDealer = Node(game, "Dealer");
        users._objDealer.AddComponent<TweenPosition>();
        users._vecDealer = new Vector3[3];
        users._arrUserScore = new UserScore[3];
        users._arrUserData = new OFCUser[3];
        GameObject card = EngineHost.NewPrefab("OFCCard");
        card.AddComponent<OFCCard>();
        for (int i = 0; i < 3; i++)
        {
            UserScore score = Part<UserScore>(game, "UserScore" + i);
            score._lblFrontScore = Parts<UILabel>(score.gameObject, "FrontScore", 3);
            score._sprFrontScore = Parts<UISprite>(score.gameObject, "FrontScoreBG", 3);
            score._lblBackScore = Parts<UILabel>(score.gameObject, "BackScore", 3);
            score._sprBackScore = Parts<UISprite>(score.gameObject, "BackScoreBG", 3);
            users._arrUserScore[i] = score;
            OFCUser user = Part<OFCUser>(users.gameObject, "OFCUser" + i);
            user._UserArea = Part<OFCUserArea>(user.gameObject, "UserArea");
            user._UserArea._objSitButton = Button(user._UserArea, "SitButton", "OnClickSitButton").gameObject;
            // The next hand's fantasy-land badge, hidden until the table marks the seat for it.
            user._UserArea._objNextFantasy.SetActive(false);
            user._CardArea = CardArea(user.gameObject, card, buttons.gameObject);
            users._arrUserData[i] = user;
        }
        // The thrown-away cards the buttons' panel shows, and its buttons' handlers.
        buttons._arrThrowAwayCard = new OFCCard[4];
        for (int i = 0; i < 4; i++)
            buttons._arrThrowAwayCard[i] = Part<OFCCard>(buttons.gameObject, "ThrowAwayCard" + i);
        // The away toggle (shown once seated; a change asks to sit out) and the wait-list button with its waiting players' label.
        buttons._tglAway = Part<UIToggle>(buttons.gameObject, "TglAway");
        buttons._tglAway.onChange.Add(new EventDelegate(buttons, "OnClickAway"));
        // The away panel (hidden until the table says the seat sits out) and its reasons, named as
        // OnClickAwayType reads them, each a toggle button whose click tells the reason.
        buttons._tpAway = Part<TweenPosition>(buttons.gameObject, "Away");
        buttons._tpAway.gameObject.SetActive(false);
        string[] reasons = { "tglToilet", "tglCall", "tglTea", "tglSmoke" };
        buttons._goAwayIcon = new GameObject[reasons.Length];
        for (int i = 0; i < reasons.Length; i++)
        {
            buttons._goAwayIcon[i] = Node(buttons._tpAway.gameObject, reasons[i]);
            buttons._goAwayIcon[i].AddComponent<BoxCollider>();
            buttons._goAwayIcon[i].AddComponent<UIToogleButton>();
            buttons._goAwayIcon[i].AddComponent<UIEventTrigger>().onClick.Add(new EventDelegate(buttons, "OnClickAwayType"));
        }
        buttons._objJoinWaitList = Button(buttons, "JoinWaitList", "OnClickJoinWaitList").gameObject;
        buttons._lblWaitPlayer = Part<UILabel>(buttons._objJoinWaitList, "Label");
        buttons._btnAutoMove = Button(buttons, "BtnAutoMove", "OnAutoMove");
        buttons._btnConfirm = Button(buttons, "BtnConfirm", "OnConfirm");
        buttons._btnUnder = Button(buttons, "BtnUnder", "OnUnder");
        buttons._btnAddOn = Button(buttons, "BtnAddOn", "OnAddOn");
        // Hidden until a turn's cards are dealt (UpdateButtonCheck shows them).
        buttons._btnAutoMove.gameObject.SetActive(false);
        buttons._btnConfirm.gameObject.SetActive(false);
        buttons._btnUnder.gameObject.SetActive(false);
        __screens[2].GetComponent<GameSceneManager>().refOFCGameScene = game;
    }

    // A seat's card area: the 13 board places (bottom 0-4, middle 5-9, top 10-12), the hand's grid
    // (its cards in the order of their names) with the sort buttons (by number, by suit; hidden until
    // a hand is dealt), the rows' hand names, their backgrounds and scores; its card events go to the
    // OFC buttons.
    static OFCCardArea CardArea(GameObject __user, GameObject __card, GameObject __buttons)
    {
        OFCCardArea area = Part<OFCCardArea>(__user, "CardArea");
        area._arrBCard = Parts<OFCCard>(area.gameObject, "BCard", 13);
        area._refOFCCard = __card;
        area._refMoveCard = __card;
        area._objCardEventObject = __buttons;
        area._gridHand = Part<UIGrid>(area.gameObject, "Hand");
        area._gridHand.sorting = UIGrid.Sorting.Alphabetic;
        area._trHand = area._gridHand.transform;
        area._objSortNum = Button(area, "SortNumber", "OnClickSortNumber").gameObject;
        area._objSortPattern = Button(area, "SortPattern", "OnClickSortPattern").gameObject;
        area._objSortNum.SetActive(false);
        area._objSortPattern.SetActive(false);
        area._lblHandHi = Parts<UILabel>(area.gameObject, "HandHi", 3);
        area._sprHandHiBG = Parts<UISprite>(area.gameObject, "HandHiBG", 3);
        area._lblScore = Parts<UILabel>(area.gameObject, "Score", 3);
        return area;
    }

    // A button whose click calls the owner's handler (by name, as a prefab wires it, so a copy calls its own owner).
    static UIButton Button(MonoBehaviour __owner, string __name, string __handler)
    {
        UIButton button = Part<UIButton>(__owner.gameObject, __name);
        button.onClick.Add(new EventDelegate(__owner, __handler));
        return button;
    }
}
