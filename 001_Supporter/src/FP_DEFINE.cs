using UnityEngine;

// 맥스 핸드 수
public class FPDefineOFC
{
    /// <summary>
    /// Array sizes for the OFC blocks. They set how many bytes each block reads and writes, so a
    /// change here moves every field after that block.
    /// </summary>
    public const int	OFC_MAX_HCARD		= 5;
    public const int	OFC_MAX_HCARDF		= 14;
    public const int	OFC_MAX_BCARD		= 13;
    public const int	OFC_RESULT_CARD		= 13;
    public const int	OFC_MAX_CARD		= 17;
} // End of CFPDefine_OFC

// 버전
internal class FPDefineOFC_R
{
    /// <summary>
    /// Major and minor version of this OFC layout.
    /// </summary>
    public const int	MD_ROFC_HI_VERSION =	2;
    public const int	MD_ROFC_LO_VERSION =	0;
} // End of FPDefineOFC_R
