/*
 * Declares game screen states, numbered upward from MENU as one.
 */
using UnityEngine;

public enum GameState{MENU = 1, GAME_PLAY, LEVEL_COMPLETE, LEVEL_FAIL, SETTINGS, STORE_PAGE, LEVEL_SELECTION, OTHERS}
