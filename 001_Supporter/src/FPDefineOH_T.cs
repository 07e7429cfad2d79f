using UnityEngine;

// 버전
internal class FPDefineOH_T
{
    /// <summary>
    /// Major and minor version of the OH_T layout.
    /// </summary>
    public const int	MD_TOH_HI_VERSION =		1;		// 최초 시작
    public const int	MD_TOH_LO_VERSION =		3;		// 수정 버전 : 2019.06.24
} // End of FPDefineOH_T
