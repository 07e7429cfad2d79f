/// <summary>
/// Version of this build, which GlobalDefine.InitVersion copies.
/// </summary>
public static class CurrentBundleVersion
{
	public static readonly string Version = "2.0.54";
	public static readonly int BundleVersionCode = 2005402;
}
