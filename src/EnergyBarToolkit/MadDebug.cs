namespace EnergyBarToolkit
{

using UnityEngine;

public class MadDebug
{

	public static string internalPostfix = "\n" +
		"This is an internal error. Please report this to support@vendor.example";
	
	public static void Assert(bool condition, string text)
	{
		#if UNITY_EDITOR
		if (condition)
		{
			Debug.Log("Assert OK: " + text);
		}
		else
		{
			Debug.Log("Assert NG: " + text);
		}
		#endif
	}

	public static void Internal(string message)
    {
        Debug.LogError(message + internalPostfix);
    }
	
	public static void Internal(string message, Object context)
    {
        Debug.LogError(message + internalPostfix, context);
    }
	
}

}
