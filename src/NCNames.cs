/*
 * String constants naming the notifications passed through NotificationCentre for sounds, screen
 * fades, the left and right menus, the menu camera and a volume reset. Each value equals its
 * constant's name. The receivers in this document register with these values through AddObserver,
 * and each declares a method spelled exactly like the value it registers for, such as
 * MenuRightEnableTouch.
 */
using UnityEngine;

public class NCNames
{
	public const string SoundClickButton = "SoundClickButton";

	public const string SoundtrackIn = "SoundtrackIn";

	public const string SoundtrackOut = "SoundtrackOut";

	public const string ScreenFadeOpaque = "ScreenFadeOpaque";

	public const string ScreenFadeInFast = "ScreenFadeInFast";

	public const string ScreenFadeIn = "ScreenFadeIn";

	public const string ScreenFadeOut = "ScreenFadeOut";

	/// <summary>
	/// The left and right menus each get a matching set of four: enable touch, disable touch, slide
	/// off and slide in.
	/// </summary>
	public const string MenuLeftEnableTouch = "MenuLeftEnableTouch";

	public const string MenuLeftDisableTouch = "MenuLeftDisableTouch";

	public const string MenuLeftSlideOffMenu = "MenuLeftSlideOffMenu";

	public const string MenuLeftSlideInMenu = "MenuLeftSlideInMenu";

	public const string MenuRightEnableTouch = "MenuRightEnableTouch";

	public const string MenuRightDisableTouch = "MenuRightDisableTouch";

	public const string MenuRightSlideOffMenu = "MenuRightSlideOffMenu";

	public const string MenuRightSlideInMenu = "MenuRightSlideInMenu";

	public const string MenuCameraDisableTilt = "MenuCameraDisableTilt";

	public const string MenuCameraEnableTilt = "MenuCameraEnableTilt";

	public const string MenuCameraDisableAutoSpin = "MenuCameraDisableAutoSpin";

	public const string MenuCameraEnableAutoSpin = "MenuCameraEnableAutoSpin";

	public const string MenuCameraFullTouchAreaActive = "MenuCameraFullTouchAreaActive";

	public const string MenuCameraNormalTouchAreaActive = "MenuCameraNormalTouchAreaActive";

	public const string SoundControls = "SoundControls";
	
	public const string ResetSFXVolume = "ResetSFXVolume";
}
