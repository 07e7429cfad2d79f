	/// <summary>
	/// Flattens any login-info version into the newest layout.
	/// </summary>
	public class MS_DBLoginInfo : MS_DBLoginInfo5
	{
		/// <summary>
		/// The fields of the base version are always copied. Fields from later versions are copied
		/// when the runtime type is that version or derives from it.
		/// </summary>
		public MS_DBLoginInfo(MS_DBLoginInfoBase __info)
		{
			this.nAccountSeqNo		= __info.nAccountSeqNo;
			this.n64TotalAccount	= __info.n64TotalAccount;
			this.wTicketCount		= __info.wTicketCount;
			this.n64TotalPlayMoney	= __info.n64TotalPlayMoney;
			this.n64RakeBack		= __info.n64RakeBack;
			this.bUserLevel			= __info.bUserLevel;
			this.n64FP				= __info.n64FP;
			this.szLoginToken		= __info.szLoginToken;
			this.nUserNo			= __info.nUserNo;
			this.osNickName			= __info.osNickName;
			this.bSiteKey			= __info.bSiteKey;
			this.bPlatform			= __info.bPlatform;
			this.bMale				= __info.bMale;
			this.szEmail			= __info.szEmail;
			this.bEmailAuthorized	= __info.bEmailAuthorized;
			this.szCountry			= __info.szCountry;
			this.bUserType			= __info.bUserType;
			this.havePremiumTicket	= __info.havePremiumTicket;


			// A subclass of version 4 or 5 also receives the fields of those versions.
			// Version 5 receives the version 4 fields as well.
			if(__info is MS_DBLoginInfo4)
				SetType((MS_DBLoginInfo4)__info);

			if(__info is MS_DBLoginInfo5)
				SetType((MS_DBLoginInfo5)__info);
		}

		public void SetType(MS_DBLoginInfo4 __info)
		{
			this.szAvata			= __info.szAvata;
			this.bChatBlock			= __info.bChatBlock;
			this.nAgent				= __info.nAgent;
			this.n64Diamond			= __info.n64Diamond;
		}

		public void SetType(MS_DBLoginInfo5 __info)
		{
			this.n64Gold			= __info.n64Gold;
		}
	}
