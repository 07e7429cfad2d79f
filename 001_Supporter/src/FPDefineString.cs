/// <summary>
/// 
/// @brief: MT-H Noti error message define
/// @version:0.1.0
/// 
/// </summary>

//////////////////////////////////////////////////////////////////////////
///_________________________________________________________
/// @brief        Error message define with ID for mulitlingual 
///////////////////////////////////////////////////////////////////////////////
public class FPDefineString
{
    /// <summary>
    /// Values are sent by the server as error codes, so they must not be renumbered.
    /// </summary>
    public const int IDS_NONE = 0;                               /// ID 0 reserved to none message
    public const int IDS_TABLE_ENTER_MAX_USER_ERROR = 1;         /// fail to enter table due to max-user 
    public const int IDS_TABLE_ENTER_FIX_SEAT_ERROR = 2;         /// try to sit: positioning seat option
    public const int IDS_TABLE_ENTER_ERROR = 3;                  /// try to enter : can't find table
    public const int IDS_TABLE_ENTER_PW_ERROR = 4;               /// try to enter : password error
    public const int IDS_TABLE_ENTER_LEVEL_ERROR = 5;            /// try to enter :  level error
    public const int IDS_SERVER_ACCEPT_FULL = 6;                 /// try to connect : full of users
    public const int IDS_VERSION_ERROR = 7;                      /// try to connect : client version error
    public const int IDS_PLAY_NOT_ENOUGH_MONEY = 8;              /// start of hand : when pressing ready
    public const int IDS_TABLE_MULTI_LOGIN_ERROR = 9;            /// can't enter same account
    public const int IDS_LOGIN_INVALID = 10;                     /// invalid login
    public const int IDS_SERVER_REV_DESTROY = 11;                /// Rev Destroyed on server
    public const int IDS_TABLE_REV_DESTROY = 12;                 /// Rev Destroyed on table
    public const int IDS_NOT_ENOUGH_MONEY_FOR_HAND = 13;         /// no enough for playing hand
    public const int IDS_TABLE_EXIST_ERROR = 14;                 /// a user can play a table only.
    public const int IDS_NOT_YOU_RESERVEED_SEAT = 15;            /// can't sit, the seat is reserved for another user.
    public const int IDS_AUTOREBUY_OPTION = 16;                  /// Heads-up auto option: Rebuy Failed, please insert new coins.
    public const int IDS_NOT_ENOUGH_MONEY_FOR_SITDOWN = 17;      /// At least TC(2)BB(1)able to sit down
    public const int ISD_HEADUP_SITOUT_USERCLOSE = 18;
    public const int IDS_DB_SET_ACCOUNT_ERROR = 19;              /// DB upate error
    public const int IDS_NOT_EMPTY_SEAT = 20;                    /// can't sit, the seat is reserved for another user.
    public const int IDS_FULL_SEATED = 21;                       /// can't get into table any longer
    public const int IDS_SAME_IP_EXISTENCE = 22;                 /// can't enter same ip
    public const int IDS_DB_ERROR = 23;                          /// Internal server error
    public const int IDS_BE_SENT_OFF = 24;                       /// you have been sent off from this table
    public const int IDS_CANT_JOIN_BY_BE_SENT_OFF = 25;          /// you have been sent off from this table one or more times
    public const int IDS_TABLE_CLOSE = 26;                       /// you have to seat down and play at least one hand to enter another table
    public const int IDS_STAND_UP = 27;                          /// you have stood up
    public const int IDS_STAND_UP_FOR_MONEY_OVER = 28;           /// you ave left this table because there is not enough money
    public const int IDS_BUYIN_FAIL_FOR_MONEY_OVER = 29;         /// Buy-in Failed as not enough money
    public const int IDS_BUYIN_FAIL_FOR_MAX_TABLE = 30;          /// You can only play on {0} tables at the same time.
    public const int IDS_BLOCK_USER = 31;                        /// Blocked User!! user is to need to end the game

    public const int IDS_FREE_ROOM_END = 35;                     //You have completed the Free Play challenge by earning {1} chips! 
    public const int IDS_EMOTICON_INDEX_ERROR = 36;              /// can't send emoticon.
    public const int IDS_NOT_ENOUGH_MONEY_FOR_EMOTICON = 37;     /// You don't have enough chips.
    public const int IDS_MONTHLY_ARENA_SHOWDOWN = 38;            /// This hand proceeds to showdown. You are entering into randomly selected cards.
    public const int IDS_MONTHLY_ARENA_NOT_EXIST = 39;           /// There are no eligible players for this month.
    public const int IDS_MONTHLY_ARENA_DB_ERROR = 40;            /// Database error.

    /// <summary>
    /// Tournament codes start at 111 and have gaps (114, 118 to 121). BasicString has no case for
    /// them, so they return empty text.
    /// </summary>
    public const int IDS_TOUR_REBUY_NO_MONEY = 111;              ///  rebuy not exist this amout.
    public const int IDS_TOUR_NO_REBUY_TYPE = 112;               /// can't rebuy.
    public const int IDS_TOUR_REBUY_MAX_COUNT = 113;             /// The number of rebuys exceeds the limit you joined in the match.
    public const int IDS_TOUR_ADDON_NO_MONEY = 115;              /// doesn't exist this amount of add-on
    public const int IDS_TOUR_NO_ADDON_TYPE = 116;               /// can't this type of add-on. 
    public const int IDS_TOUR_ADDON_MAX_COUNT = 117;             /// The number of add-ons exceeds the limit you joined in the match.
    public const int IDS_TOUR_DESTROY = 122;                     ///  (Prize) This table has been destroyed..
    public const int IDS_TOUR_MERGE_TABLE = 123;                 ///  Your match has moved to a different table..
    public const int IDS_TOUR_REV_DESTROY = 124;                 ///  Rev Destroyed .
    public const int IDS_TOUR_DESTROY_BY_MINPALYER = 125;        ///   (Prize)match canceled because there were too few players. 

    public const int IDS_NOT_FOUND_TOURNAMENT = 1000;            ///  Can not found tournament.

    /// <summary>
    /// Maps a server error code to display text. Codes with no case (0, 8, 15, 17, 19, 20, 29, 31,
    /// 35, 39, the tournament codes and 1000) and unknown codes return an empty string, so callers
    /// must treat empty as "no text for this code".
    /// </summary>
    public static string BasicString(int __dwCode)
    {
        // Starts empty so any code that falls through to default yields an empty string rather
        // than null.
        string strMessage = string.Empty;


        // Codes are matched against the IDS_ constants above. Renumbering a constant changes which
        // server code maps to which text, so the values must stay in step with the server.
        switch (__dwCode)
        {
            case IDS_TABLE_ENTER_MAX_USER_ERROR:
                {
                    strMessage = StringPack.GetString("STRING_SYS_MAX_USER_ERROR");
                }
                break;

            case IDS_TABLE_ENTER_FIX_SEAT_ERROR:
                {
                    strMessage = StringPack.GetString("STRING_SYS_FIX_SEAT_ERROR");
                }
                break;

            case IDS_TABLE_ENTER_ERROR:
                {
                    strMessage = StringPack.GetString("STRING_SYS_TABLE_ENTER_ERROR");
                }
                break;

            case IDS_TABLE_ENTER_PW_ERROR:
                {
                    strMessage = StringPack.GetString("STRING_SYS_TABLE_ENTER_PW_ERROR");
                }
                break;

            case IDS_TABLE_ENTER_LEVEL_ERROR:
                {
                    strMessage = StringPack.GetString("STRING_SYS_TABLE_LEVEL_ERROR");
                }
                break;

            case IDS_SERVER_ACCEPT_FULL:
                {
                    strMessage = StringPack.GetString("STRING_SYS_ACCEPT_FULL");
                }
                break;

            case IDS_VERSION_ERROR:
                {
                    strMessage = StringPack.GetString("STRING_SYS_VERSION_ERROR");
                }
                break;

            case IDS_TABLE_MULTI_LOGIN_ERROR:
                {
                    strMessage = StringPack.GetString("STRING_SYS_MULTI_LOGIN_ERROR");
                }
                break;

            case IDS_LOGIN_INVALID:
                {
                    strMessage = StringPack.GetString("STRING_SYS_LOGIN_INVALID");
                }
                break;

            case IDS_SERVER_REV_DESTROY:
                {
                    strMessage = StringPack.GetString("STRING_SYS_SERVER_REV_DESTROY");
                }
                break;

            case IDS_TABLE_REV_DESTROY:
                {
                    strMessage = StringPack.GetString("STRING_SYS_TABLE_REV_DESTROY");
                }
                break;

            case IDS_NOT_ENOUGH_MONEY_FOR_HAND:
                {
                    strMessage = StringPack.GetString("STRING_SYS_MONEY_FOR_HAND");
                }
                break;

            case IDS_TABLE_EXIST_ERROR:
                {
                    strMessage = StringPack.GetString("STRING_SYS_EXIST_ERROR");
                }
                break;

            case IDS_AUTOREBUY_OPTION:
                {
                    strMessage = StringPack.GetString("STRING_SYS_AUTOREBUY_OPTION");
                }
                break;

            case ISD_HEADUP_SITOUT_USERCLOSE:
                {
                    strMessage = StringPack.GetString("STRING_SYS_HEADUP_SITOUT_USERCLOSE");
                }
                break;

            case IDS_FULL_SEATED:
                {
                    strMessage = StringPack.GetString("STRING_SYS_FULL_SEATED");
                }
                break;

            case IDS_SAME_IP_EXISTENCE:
                {
                    strMessage = StringPack.GetString("STRING_SYS_SAME_IP_EXISTENCE");
                }
                break;

            case IDS_DB_ERROR:
                {
                    strMessage = StringPack.GetString("STRING_SYS_DB_ERROR");
                }
                break;

            case IDS_BE_SENT_OFF:
                {
                    strMessage = StringPack.GetString("STRING_SYS_BE_SENT_OFF");
                }
                break;

            case IDS_CANT_JOIN_BY_BE_SENT_OFF:
                {
                    strMessage = StringPack.GetString("STRING_SYS_CANT_JOIN_BY_BE_SENT_OFF");
                }
                break;

            case IDS_STAND_UP:
                {
                    strMessage = StringPack.GetString("STRING_SYS_STAND_UP");
                }
                break;

            case IDS_STAND_UP_FOR_MONEY_OVER:
                {
                    strMessage = StringPack.GetString("STRING_SYS_STAND_UP_FOR_MONEY_OVER");
                }
                break;

            case IDS_BUYIN_FAIL_FOR_MAX_TABLE:
                {
                    strMessage = StringPack.GetString("STRING_SYS_BUYIN_FAIL_FOR_MAX_TABLE");
                }
                break;

            // A few codes return a fixed identifier string instead of a localized lookup, so the
            // user sees this literal text.
            case IDS_EMOTICON_INDEX_ERROR:
                {
                    strMessage = "FPDefineString.IDS_EMOTICON_INDEX_ERROR";
                }
                break;

            case IDS_NOT_ENOUGH_MONEY_FOR_EMOTICON:
                {
                    strMessage = StringPack.GetString("STRING_ACTION_EMOTICON_POPUP");
                }
                break;

            case IDS_MONTHLY_ARENA_SHOWDOWN:
                {
                    strMessage = "FPDefineString.IDS_MONTHLY_ARENA_SHOWDOWN";
                }
                break;
            case IDS_MONTHLY_ARENA_DB_ERROR:
                {
                    strMessage = "FPDefineString.IDS_MONTHLY_ARENA_DB_ERROR";
                }
                break;

            // Unlisted codes leave the message empty. This includes IDS_MONTHLY_ARENA_NOT_EXIST
            // even though it is defined.
            default:
                break;
        }

        return strMessage;
    }
}
