/// <summary>
/// Integer orientation codes for ads; AutoRotate is an alias of All, so both equal 6.
/// </summary>
public enum VungleAdOrientation
{
  Portrait = 0x00000001,
  Landscape = 0x00000005,
  All = 0x00000006,
  AutoRotate = All, // 0x00000006
  MatchVideo = 0x00000008,
}
