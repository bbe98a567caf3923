/*
 * Animates the settings screen on start: the three buttons slide into a bottom row and the title
 * to the top in viewport coordinates, and the panel fades to half alpha.
 */
using UnityEngine;

public class SettingsPage : MonoBehaviour
{
		public GUITexture Btn_Home;
		public GUITexture Btn_MoreGames;
		public GUITexture Btn_Sound;
		public GUITexture settings_Panel;
		public GUITexture settingsTitle;
		
		void Start()
		{
				// Delays of 0.1, 0.2 and 0.3 s for home (x 0.11), sound (0.41) and more games
				// (0.7) bring the buttons in from left to right.
				iTween.MoveTo (Btn_Home.gameObject, iTween.Hash ("x", 0.11, "y", 0.02, "delay", 0.1, "time", 0.5, "easetype", iTween.EaseType.easeInOutSine));
				iTween.MoveTo (Btn_MoreGames.gameObject, iTween.Hash ("x", 0.7, "y", 0.02, "delay", 0.3, "time", 0.5, "easetype", iTween.EaseType.easeInOutSine));
				iTween.MoveTo (Btn_Sound.gameObject, iTween.Hash ("x", 0.41, "y", 0.02, "delay",0.2, "time", 0.5, "easetype", iTween.EaseType.easeInOutSine));
				iTween.MoveTo (settingsTitle.gameObject, iTween.Hash ("x", 0.395, "y", 0.92, "delay",0.1, "time", 1, "easetype", iTween.EaseType.easeInOutSine));
				iTween.FadeTo (settings_Panel.gameObject, iTween.Hash ("alpha", 0.5 , "delay",0, "time", 1, "easetype", iTween.EaseType.easeInOutSine));
		}
		
		void Update()
		{
		}
		
}
