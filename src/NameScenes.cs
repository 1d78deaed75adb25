/*
 * Scene name strings for the menu and forest scenes.
 */
using UnityEngine;

public class NameScenes
{
	public const string Menu = "menu";
	
	public const string Forest = "forest";
}
