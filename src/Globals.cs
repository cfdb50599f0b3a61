public class Globals {
	
	/// <summary>
	/// This build is the free edition. The full edition is the store app that BuyAppDialogPanel
	/// opens.
	/// </summary>
	public static bool IsPremiumVersion()
	{
		return false;
	}
}
