using UnityEngine;

/// <summary>
/// The store's products, in the order of the store buttons: no ads, all cars, all levels. Billing
/// starts when the instance is first asked for.
/// </summary>
public class IntegerInApps {

	private static IntegerInApps _instance;
	public static IntegerInApps Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new IntegerInApps();
			}
			return _instance;
		}
	}

	public string[] allSkus = new string[] { "com.integer.rooftopcarparking.noads",
		"com.integer.rooftopcarparking.unlockallcars", "com.integer.rooftopcarparking.unlockalllevels" };

	private IntegerInApps()
	{
		GoogleIAB.init(AdIDs.GoogleIABKey);
	}
}
