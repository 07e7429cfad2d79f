/// <summary>
/// 
/// @brief: MT-H define header
/// 
/// @version:0.1.0
/// 
/// </summary>

//////////////////////////////////////////////////////////////////////////

class FPDefine_T
	{
	///_________________________________________________________
	/// @brief        Client Header Types.
	///////////////////////////////////////////////////////////////////////////////	
	public const int MD_CLIENTTYPE_THO      = 101;			// 온라인헤드업 게임을 위한  Client Header Types
	/// <summary>
	/// Client header type values. THO is 101, TOH is 103 and SITNGO_HO is 16. They are distinct
	/// numbers, so they must not be swapped.
	/// </summary>
	public const int MD_CLIENTTYPE_TOH      = 103;			// financier 게임을 위한  Client Header Types
	public const int MD_CLIENTTYPE_SITNGO_HO= 16;			// sit&go heads up 게임을 위한 Client Header Types


	///_________________________________________________________
	/// @brief        rebuy/addon/cancel bitmap
	///////////////////////////////////////////////////////////////////////////////
	public const int MD_RAB_NONE            = 0;
    /// <summary>
    /// Single-bit flags, so several options can be combined with bitwise OR in one value. For
    /// example, REBUY|ADDON is 0x05.
    /// </summary>
    public const int MD_RAB_REBUY           = 0x01;
    public const int MD_RAB_DREBUY          = 0x02;
    public const int MD_RAB_ADDON           = 0x04;
    public const int MD_RAB_CANCEL          = 0x08;
    public const int MD_RAB_TICKET_USE      = 0x10;



	/// <summary>
	/// This is a plain number, not a bit flag, so it must not be OR-ed with the MD_RAB_ values.
	/// </summary>
	public const int MD_GS_VERCHECK_TOUR_UPGRADE   = 65541;			// Tour Upgrade 이용 가능 체크
	};
