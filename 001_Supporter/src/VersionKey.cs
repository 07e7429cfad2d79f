/// <summary>
/// Holds two string key names for version values as mutable static fields.
/// </summary>
public static class VersionKey {
    public static string versionKey = "VersionKey.versionKey";
    public static string bundleVersionKey = "VersionKey.bundleVersionKey";
}
