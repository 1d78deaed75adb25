/*
 * Gathers string keys for stored settings and lifetime counters as constants, so every caller uses
 * the same spelling.
 */
using UnityEngine;

public class PlayerPrefNames{
	public const string UserName="userName"; 
	public const string LevelDifficultySelected="LevelDifficultySelected"; 
	public const string NumLevelsEnabled="numLevelsEnabled";
	public const string LanternsNumEver="lanternsNumEver";
	public const string PointsNum="pointsNum";
	public const string PointsNumEver="pointsNumEver";
	public const string TimePlayed="timePlayed";		
	/// <summary>
	/// SoundtrackVolume and SFXVolume equal the literals the volume scripts pass to
	/// PreviewLabs.PlayerPrefs, so changing one without the other splits the stored setting.
	/// </summary>
	public const string SoundtrackVolume="soundtrackVolume";
	public const string SFXVolume="sfxVolume";
	public const string CarnPlantsRedKilledEver="carnPlantsRedKilledEver";
	public const string CarnPlantsBlueKilledEver="carnPlantsBlueKilledEver";
	public const string TreasureOpenedEver="treasureOpenedEver";
	public const string DiamondFoundEver="diamondFoundEver";
	public const string SpikyPlantsDestroyedEver="spikyPlantsDestroyedEver";
	public const string EyesKilledEver="eyesKilledEver";	
	public const string FreeJoypad="freeJoypad";
	public const string BlastName="blastName";
	public const string BlastDelay="blastDelay";
	public const string BlastDamage="blastDamage";
}
