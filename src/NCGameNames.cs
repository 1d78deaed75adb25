/*
 * String constants naming game-state notifications: pause, playing, dashboard, player death, lamp
 * pickup and pause-button visibility.
 */
using UnityEngine;

public class NCGameNames
{
	public const string GamePause = "GamePause";

	public const string GamePlaying = "GamePlaying";

	public const string GameDashBoard = "GameDashBoard";

	public const string PlayerDie = "PlayerDie";

	public const string GotOneLamp = "GotOneLamp";

	public const string HidePauseButtons = "HidePauseButtons";

	public const string ShowPauseButtons = "ShowPauseButtons";
}
