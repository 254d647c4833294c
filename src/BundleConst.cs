/// <summary>
/// Holds the app's bundle identifier and version string as constants.
/// </summary>
public class BundleConst
{
	public const string BUNDLE_IDENTIFIER = "com.SELVANOR.WeaponShop";
	public const string BUNDLE_VERSION = "1.013.4";
}
