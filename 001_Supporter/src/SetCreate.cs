/*
 * Builds the options for a room-creation screen and sends the request to create the room. On
 * Start, it merges table options from the data table into the list shared through AssignManager.
 * It then fills the blind popup with up to iBlindMaxCnt labels, starting at the first option with
 * bSINo 1 that the account total can cover. The private lTableOption keeps the listed options in
 * the same order as the popup labels. OnCreateButton uses that order to map the chosen label back
 * to its option and sends a create-room request to the lobby with the seat, speed and password
 * settings.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetCreate : MonoBehaviour {

    /// <summary>
    /// Entry k here is the option shown as popup label k. OnCreateButton depends on the two lists
    /// staying in step.
    /// </summary>
    List<TableOption> lTableOption = new List<TableOption>();

    public UIPopupList popBlind;
    public UIToggle[] tgPlayer;
    public UIToggle[] tgSpeed;

    public UIInput ipPass;

    public int iBlindMaxCnt = 5;

	// Use this for initialization
	void Start () {
        // Clearing the shared list first makes SetTableOptions rebuild it from the data table
        // alone.
        AssignManager.Instance.lTableOption.Clear();
        popBlind.items.Clear();
        lTableOption.Clear();
        SetTableOptions();

        // Stays 0 if no option qualifies, so the popup then starts at the first option whatever
        // the balance.
        int firstIndex = 0;

        for (int i = 0; i < AssignManager.Instance.lTableOption.Count; i++)
        {
            // The total must reach seed money times 200, for example 100000 for a seed of 500.
            if(AssignManager.Instance.lTableOption[i].bSINo == 1 && GlobalData.GetDBLoginInfo().n64TotalAccount >= (AssignManager.Instance.lTableOption[i].n64SeedMoney * 2 * 100))
            {
                firstIndex = i;
                break;
            }
        }
        Debug.Log("Tester Enter Index Test 1 : " + firstIndex);
        Debug.Log("Tester Enter Index Test 2 : " + iBlindMaxCnt);
        Debug.Log("Tester Enter Index Test 2 : " + AssignManager.Instance.lTableOption[firstIndex].n64SeedMoney);
        Debug.Log("Tester Enter Index Test 3 : " + AssignManager.Instance.lTableOption.Count);
        string str1 = null, str2 = null;

        for (int i = 0; i < iBlindMaxCnt; i++)
        {
            if (firstIndex + i >= AssignManager.Instance.lTableOption.Count)
                break;

            // Options in the window with another bSINo add no label but still use up one of the
            // iBlindMaxCnt steps.
            if (AssignManager.Instance.lTableOption[firstIndex + i].bSINo == 1)
            {
                if (AssignManager.Instance.lTableOption[firstIndex + i].n64SeedMoney >= 1000)
                {
                    // Integer division truncates, so a seed of 2500 shows as "2K / 4K".
                    str1 = (AssignManager.Instance.lTableOption[firstIndex + i].n64SeedMoney / 1000).ToString() + "K";
                    str2 = (AssignManager.Instance.lTableOption[firstIndex + i].n64SeedMoney / 1000 * 2).ToString() + "K";
                }
                else
                {
                    str1 = AssignManager.Instance.lTableOption[firstIndex + i].n64SeedMoney.ToString();

                    // A seed of 600 gives "600 / 1K", because 1200 / 1000 is 1.
                    if (AssignManager.Instance.lTableOption[firstIndex + i].n64SeedMoney * 2 >= 1000)
                        str2 = (AssignManager.Instance.lTableOption[firstIndex + i].n64SeedMoney * 2 / 1000).ToString() + "K";
                    else
                        str2 = (AssignManager.Instance.lTableOption[firstIndex + i].n64SeedMoney * 2).ToString();
                }

                string strText = str1 + " / " + str2;
                lTableOption.Add(AssignManager.Instance.lTableOption[firstIndex + i]);
                popBlind.items.Add(strText);

            }
        }
    }

    public void SetTableOptions()
    {
        // Only the first option seen for each seed amount is added, in the order the table
        // enumerates.
        foreach (KeyValuePair<uint, TableOption> info in DataHelper.Instance().Find<TableOptions>().table)
        {
            bool bCheckOption = false;
            foreach( var Temp in AssignManager.Instance.lTableOption)
            {
                if(Temp.n64SeedMoney == info.Value.n64SeedMoney)
                {
                    bCheckOption = true;
                    break;
                }
            }

            if (bCheckOption == false)
            {
                AssignManager.Instance.lTableOption.Add(info.Value);
            }
        }
    }

    public void OnCreateButton()
    {
        // With the first player toggle on, the room gets 6 seats and seat value 3. Otherwise it
        // gets 9 seats and seat value 4.
        byte bytMaxCnt          =   (byte)(tgPlayer[0].value == true ? 6 : 9);
        byte bytOptionType      =   (byte)(tgSpeed[0].value == true ? 0 : 1);
        sbyte sbytPlaceType     =   (sbyte)(tgPlayer[0].value == true ? 3 : 4);

        int iSelectedCnt = 0;

        // The first label equal to the popup value wins, so options that produce the same label
        // resolve to the earlier one.
        for (iSelectedCnt = 0; iSelectedCnt < popBlind.items.Count; iSelectedCnt++)
        {
            if (popBlind.value.Equals(popBlind.items[iSelectedCnt]))
            {
                break;
            }
        }

        // Works because lTableOption and popBlind.items were filled together in Start.
        TableOption info = lTableOption[iSelectedCnt];

        Debug.Log("OnCreateButton SelectCnt:" + iSelectedCnt + " Blind:" + popBlind.value + " UserCnt:" + bytMaxCnt + " iOptionType:" + bytOptionType + "SINo:" + info.bSINo + " PW:" + (string.IsNullOrEmpty(ipPass.value) ? "none" : "set"));
        Debug.Log("tester Table Option Bug Test Number : " + info.wTableOptionNo);
        NetworkManager.SendPacketToLobby( new LMCS_CreateRoomReq() 
        {
            HWord   =   20484,
            LWord   =   20481,
            
            create_room    =    { bMaxSeat      = bytMaxCnt,            // 최대 인원 6, 9
                                   bOptionType   = bytOptionType,        // 0 : 빠름 / 1 : 정상
                                   bSINo         = info.bSINo,
                                   wTableOptionNo= info.wTableOptionNo,        // 키값
                                   szTablePW     = ipPass.value,
                                 },

            cSeat                   =   sbytPlaceType,
            bAutoSitdownType        =   3
        } );
    }
}
