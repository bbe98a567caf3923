using UnityEngine;

/// <summary>
/// Ad and store settings: GetAllIDs reads them from Resources/EditorDetails.xml, and the game
/// config fills the ad delay.
/// </summary>
public class AdIDs {

	public static string Admob_ID;
	public static string AppodealKey;
	public static string XML_Url;
	public static string Backup_XML_Url;
	public static string Resources_XML_FileName;
	public static string ClientID;
	public static string LeaderBoardID;
	public static string GameUrl;
	public static string GameName;
	public static string GameCaption;
	public static string IconURL;
	public static string Description;
	public static string GamePackageName;
	public static string GoogleIABKey;
	public static string NextLevel;
	public static int Xml_ID;
	public static int AdDelayTime;
	public static float NextLevelLoadTime;
	public static bool IsPortraitGame;

	public static void GetAllIDs()
	{
		IntegerReadXML.GetAdDetails();
	}
}
