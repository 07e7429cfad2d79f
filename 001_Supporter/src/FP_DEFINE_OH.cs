using UnityEngine;

// 버전
public class FPDefineOH_R
{
    /// <summary>
    /// Major and minor version of this OH layout.
    /// </summary>
    public const int	MD_ROH_HI_VERSION =		1;		// 최초 시작
    public const int	MD_ROH_LO_VERSION =		8;		// 수정 버전 : 2019.06.18
} // End of FPDefineOH_R

public class FPDefineOH
{
    // 맥스 팟 수
    public const int	OH_MAX_POT				= 6;		// H, H6, M, M6, L, L6

    // 맥스 핸드 수
    public const int	OH_MAX_PCARD			= 4;
    public const int	OH_MAX_BCARD			= 5;
    public const int	OH_RESULT_CARD			= 5;
} // End of CFPDefine_OH
