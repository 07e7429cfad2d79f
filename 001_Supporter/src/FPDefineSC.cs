using UnityEngine;

// 맥스 포트 수
public class FPDefineSC
{
    public const int	SC_MAX_POT				= 5;

    // 맥스 핸드 수
    public const int	SC_MAX_PCARD			= 7;
    /// <summary>
    /// Result hand size is two fewer than the cards held: 7 - 2 = 5.
    /// </summary>
    public const int	SC_RESULT_CARD			= (SC_MAX_PCARD -2);
} // End of CFPDefine_SC
