/*
 * Shows the monthly arena prize table in six chip labels, three on the left and three on the
 * right. Start binds the labels and the close button by path and attaches the close button to
 * MonthlyArenaPopup. It then reads the arena info packet from PacketData and writes its six prize
 * amounts into the labels.
 */
using MonthlyArena;
using MonthlyArena.Data;
using UnityEngine;

public class VMonthlyArena_RewardInfoPopup : MonoBehaviour
{
	private const int MAX_RANKING_USER_CNT = 6;

	private UILabel[] _lblChip = new UILabel[6];

	private UIEventTrigger _btnClose;

	private void Start()
	{
		InitUI();
		InitEvent();
		SetData();
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void InitUI()
	{
		Transform transform = base.transform;
		Util.SafeFindComponent(ref _lblChip[0], transform, "trPopup/trLeft/trRankArea/Ranker1/lblChip");
		Util.SafeFindComponent(ref _lblChip[1], transform, "trPopup/trLeft/trRankArea/Ranker2/lblChip");
		Util.SafeFindComponent(ref _lblChip[2], transform, "trPopup/trLeft/trRankArea/Ranker3/lblChip");
		Util.SafeFindComponent(ref _lblChip[3], transform, "trPopup/trRight/trRankArea/Ranker1/lblChip");
		Util.SafeFindComponent(ref _lblChip[4], transform, "trPopup/trRight/trRankArea/Ranker2/lblChip");
		Util.SafeFindComponent(ref _lblChip[5], transform, "trPopup/trRight/trRankArea/Ranker3/lblChip");
		Util.SafeFindComponent(ref _btnClose, transform, "trPopup/trTitle/sprClose");
	}

	private void InitEvent()
	{
		MonthlyArenaPopup component = PopupManager.Instance.GetPopupByType(PopupManager.Popup_Type.MONTHLY_ARENA_POPUP).GetComponent<MonthlyArenaPopup>();
		if (!(component == null))
		{
			EventDelegate.Add(_btnClose.onPress, component.OnClick_Close);
		}
	}

	private void SetData()
	{
		LMSC_MonthlyArenaInfoRes lMSC_MonthlyArenaInfoRes = DataHelper.Instance().FindOrCreateNew<PacketData>().PopPacket_ArenaInfoData();
		// Order matters here: the prizes for ranks 1, 2 and 3 go to the left labels, and the 4–30,
		// 31–50 and 51–100 prizes go to the right labels.
		long[] lReward = new long[6]
		{
			lMSC_MonthlyArenaInfoRes.n64MonthlyPrize1,
			lMSC_MonthlyArenaInfoRes.n64MonthlyPrize2,
			lMSC_MonthlyArenaInfoRes.n64MonthlyPrize3,
			lMSC_MonthlyArenaInfoRes.n64MonthlyPrize4_30,
			lMSC_MonthlyArenaInfoRes.n64MonthlyPrize31_50,
			lMSC_MonthlyArenaInfoRes.n64MonthlyPrize51_100
		};
		SetReward(lReward);
	}

	public void SetReward(long[] lReward)
	{
		// lReward must have at least six entries. Each one is formatted with
		// GameManager.ToStringMoney.
		for (int i = 0; i < 6; i++)
		{
			_lblChip[i].text = GameManager.Instance.ToStringMoney(lReward[i]);
		}
	}
}
