/*
 * Wires three NGUI buttons to click handlers in Start. Each handler toggles the same message
 * object, showing it when hidden and hiding it when shown.
 */
using UnityEngine;

public class TournamentBreakTime : MonoBehaviour
{
    [SerializeField]
    private GameObject _tournamentMsg;
    [SerializeField]
    private UIButton     btn_BreakTimeMain;
    [SerializeField]
    private UIButton     btn_UserInfo;
    [SerializeField]
    private UIButton     btn_MiniGame;

    // Use this for initialization
    private void Start()
    {
        // EventDelegate.Add appends to each button's onClick list, so the handlers run on every
        // click once Start has run.
        EventDelegate.Add(btn_BreakTimeMain.onClick, this.OnClick_BreakTimeMain);
        EventDelegate.Add(btn_UserInfo.onClick, this.OnClick_UserInfo);
        EventDelegate.Add(btn_MiniGame.onClick, this.OnClick_MiniGame);
    }

    private void Update()
    {
    }

    /// <summary>
    /// All three handlers share the same toggle, so any button reverses the result of the previous
    /// click.
    /// </summary>
    public void OnClick_BreakTimeMain()
    {
        if (_tournamentMsg.activeSelf)
        {
            _tournamentMsg.SetActive(false);
        }
        else
        {
            _tournamentMsg.SetActive(true);
        }
    }

    public void OnClick_UserInfo()
    {
        if (_tournamentMsg.activeSelf)
        {
            _tournamentMsg.SetActive(false);
        }
        else
        {
            _tournamentMsg.SetActive(true);
        }
    }

    public void OnClick_MiniGame()
    {
        if (_tournamentMsg.activeSelf)
        {
            _tournamentMsg.SetActive(false);
        }
        else
        {
            _tournamentMsg.SetActive(true);
        }
    }
}
