/*
 * Seated-user row. It shows a CGoldUserInfo's nickname and gold chips, queues the avatar while
 * enabled, and on click asks the lobby for that user's profile.
 */
using UnityEngine;

public class Item_GoldUser : BaseItemGold
{
	[SerializeField]
	private UITexture tex_profile;

	[SerializeField]
	private UILabel lbl_Name;

	[SerializeField]
	private UILabel lbl_Gold;

	[SerializeField]
	private GameObject spr_Ani;

	private CGoldUserInfo data;

	private bool _isTextureLoaded;

	protected override void InitButton()
	{
		// Children are found by fixed paths, overriding Inspector links; myTF is already set by
		// BaseItemGold.Init.
		tex_profile = myTF.Find("Group_Dir/tex_profile").GetComponent<UITexture>();
		lbl_Name = myTF.Find("Group_Dir/lbl_Name").GetComponent<UILabel>();
		lbl_Gold = myTF.Find("Group_Dir/spr_Icon_Gold/lbl_Gold").GetComponent<UILabel>();
		spr_Ani = myTF.Find("Group_Dir/tex_profile/Sprite").gameObject;
		SetUIEventTrigger(base.gameObject, OnClickItem);
	}

	public override void EnableSelect()
	{
	}

	public override void DisableSelect()
	{
	}

	public override void SetItem<T>(T _data)
	{
		// Any other type casts to null, logs an error, and leaves the labels showing the previous
		// user.
		data = (_data as CGoldUserInfo);
		if (data == null)
		{
			Debug.LogError("Error sItem_GoldHoldem as Null");
			return;
		}
		lbl_Name.text = data.osNickName;
		lbl_Gold.text = GameManager.Instance.ToStringMoney(data.n64Chips, Define.eMoneyType.MONEY_GOLD);
	}

	private void SetUserProfile(int usn)
	{
	}

	public void OnEnable()
	{
		spr_Ani.SetActive(true);
		// The texture is cleared first so a reused row does not show the last user's picture while
		// loading. Before SetItem runs, data is null and nothing is queued.
		if (data != null && data.nUserNo != 0)
		{
			tex_profile.mainTexture = null;
			Singleton<AvatarManager>.Instance.EnqueueReadyAvata(data.nUserNo, tex_profile, base.gameObject);
		}
	}

	public void OnDisable()
	{
		tex_profile.mainTexture = null;
		spr_Ani.SetActive(false);
	}

	private void setAvatUrl(string __url)
	{
		// Hides the loading sprite once a non-empty URL is passed in.
		if (!string.IsNullOrEmpty(__url))
		{
			spr_Ani.SetActive(false);
		}
	}

	public void OnClickItem()
	{
		Singleton<AudioManager>.Instance.EFFECT.Play(AudioModelEffect.E_Effect.GAME_LOBBY_BUTTON);
		SceneManager.Instance.getOpenScene.GetComponent<LobbyScene>().SendPacket_LMCS_GoldUserProfileReq(data.nUserNo);
	}
}
