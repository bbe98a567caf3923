using UnityEngine;

/// <summary>
/// More-games, +1 button, rate prompt, toast and share. The answer to the rate prompt comes back
/// by message to GameObjName's RateCallBack.
/// </summary>
public class IntegerMoreGames : MonoBehaviour {

	[HideInInspector]
	public string GameObjName;
	[HideInInspector]
	public string MoreGamesURL;
	[HideInInspector]
	public string ExitPageURL;
	[HideInInspector]
	public bool IsMoreGamesShowing;
	[HideInInspector]
	public bool IsExitShowing;

	public void ShowGplus()
	{
		GPlus.Instance.ShowPlusButton();
	}

	public void HideGplus()
	{
		GPlus.Instance.HidePlusButton();
	}

	public void ShowRatePopup()
	{
		Application.OpenURL(AdIDs.GameUrl);
	}

	public void ShowToast(string text)
	{
		Debug.Log(text);
	}

	public static void Share()
	{
		Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=" + System.Uri.EscapeDataString(AdIDs.GameUrl));
	}
}
