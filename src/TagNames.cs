/*
 * Collects GameObject tag strings as constants so callers share one spelling; tag comparison is
 * case-sensitive, and several values differ from their constant names, e.g. MenuLeft is
 * "mainMenuLeft".
 */
using UnityEngine;

public class TagNames{
	public const string MainCamera="MainCamera";
	public const string GameController="GameController";
	/// <summary>
	/// Begins lowercase, unlike MainCamera and GameController, which are Unity's built-in tags.
	/// </summary>
	public const string CameraPivot="cameraPivot"; 
	public const string MenuLeft="mainMenuLeft"; 
	public const string MakuraPlayer="makuraPlayer";
	public const string MakuraShield="makuraShield";
	public const string GoblinRunTrigger="goblinRunTrigger";
	public const string GoblinTurnTrigger="goblinTurnTrigger";
	public const string EnvironmentControl="environmentControl";
	public const string LampsCounter="lampsCounter";
	public const string PointsCounter="pointsCounter";
	public const string TimeCounter="timeCounter";
	public const string EyesCameraLimit="eyesCameraLimit";
	public const string CoinsGenerator="coinsGenerator";
	public const string FloatingTrunksHolder="floatingTrunksHolder";
	public const string PopUpAlert="popUpAlert";
}
