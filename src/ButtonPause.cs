/*
 * Touch-texture buttons for the pause screen, plus the in-game fire button. The sound and joypad
 * toggles call into ForestControls and then deactivate themselves. The volume buttons set a flag
 * when a touch begins and clear it when the touch ends, and FixedUpdate changes the volume by 0.01
 * on each physics step while the flag is set. The other actions are posted through
 * NotificationCentre, and the fire button turns its inherited clickEnabled on or off from
 * game-state notifications.
 */
using UnityEngine;

public class ButtonPauseJoypad : TouchTextureCTRL 
{
	private ForestControls gameControlScript;

	void Awake () 
	{
		NotificationCentre.AddObserver(this, "ShowPauseButtons");
		gameControlScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
	}

	void TouchPhaseClick () 
	{
		NotificationCentre.PostNotification(this, "SoundClickButton");
		gameControlScript.ShowJoypadControl();
		// Deactivates this button once the joypad controls are showing.
		gameObject.SetActive(false);
	}
}

public class ButtonPauseMusicDecrease : TouchTextureCTRL 
{
	public SoundMusicControl soundMusicControl;
	/// <summary>
	/// True from touch begin to touch end; while true, each FixedUpdate lowers the music volume by
	/// one step.
	/// </summary>
	private bool decreaseVolume;

	/// <summary>
	/// Runs once per physics step, so the rate depends on the fixed timestep: at 0.02 s, holding
	/// for one second gives 50 × 0.01 = 0.5 of volume change.
	/// </summary>
	void FixedUpdate () 
	{	
		if(decreaseVolume)
		{
			soundMusicControl.IncreaseVolume(-0.01f);
		}
	}

	void TouchPhaseBegan () 
	{	
		decreaseVolume = true;
	}
	
	void TouchPhaseEnded () 
	{	
		decreaseVolume = false;
	}
}

public class ButtonPauseMusicIncrease : TouchTextureCTRL 
{
	public SoundMusicControl soundMusicControl;
	private bool decreaseVolume;

	void FixedUpdate () 
	{	
		if(decreaseVolume)
		{
			soundMusicControl.IncreaseVolume(0.01f);
		}
	}

	void TouchPhaseBegan () 
	{	
		decreaseVolume = true;
	}
	
	void TouchPhaseEnded () 
	{	
		decreaseVolume = false;
	}
}

public class ButtonPauseQuit : TouchTextureCTRL 
{
	void TouchPhaseClick () 
	{
		NotificationCentre.PostNotification(this, "SoundClickButton");
		NotificationCentre.PostNotification(this, "GameDashBoard");
	}
}

public class ButtonPauseSFXDecrease : TouchTextureCTRL 
{
	public SoundFXControl soundFXControl;
	private bool decreaseVolume;

	void FixedUpdate () 
	{	
		if(decreaseVolume)
		{
			soundFXControl.IncreaseVolume(-0.01f);
		}
	}

	void TouchPhaseBegan () 
	{	
		decreaseVolume = true;
	}
	
	void TouchPhaseEnded () 
	{	
		decreaseVolume = false;
		// The click is posted only on release, not on every step of the hold.
		NotificationCentre.PostNotification(this, "SoundClickButton");
	}
}

public class ButtonPauseSFXIncrease : TouchTextureCTRL 
{
	public SoundFXControl soundFXControl;
	private bool decreaseVolume;

	void FixedUpdate () 
	{	
		if(decreaseVolume)
		{
			soundFXControl.IncreaseVolume(0.01f);
		}
	}

	void TouchPhaseBegan () 
	{	
		decreaseVolume = true;
	}
	
	void TouchPhaseEnded () 
	{	
		decreaseVolume = false;
		// Only the increase button posts ResetSFXVolume on release; the decrease button posts just
		// the click.
		NotificationCentre.PostNotification(this, "ResetSFXVolume");
		NotificationCentre.PostNotification(this, "SoundClickButton");
	}
}

public class ButtonPauseSounds : TouchTextureCTRL 
{
	private ForestControls gameControlScript;

	void Awake () 
	{
		NotificationCentre.AddObserver(this, "ShowPauseButtons");
		gameControlScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
	}
	
	void TouchPhaseClick () 
	{
		NotificationCentre.PostNotification(this, "SoundClickButton");
		// Starts the soundtrack before the sound controls are shown.
		NotificationCentre.PostNotification(this, "SoundtrackIn");
		gameControlScript.ShowSoundControls();
		gameObject.SetActive(false);
	}
}

public class ButtonShot : TouchTextureCTRL 
{
	public BlastsGenerator blastsGenerator;

	void Awake () 
	{
		NotificationCentre.AddObserver(this, "GamePause");
		NotificationCentre.AddObserver(this, "GamePlaying");
		NotificationCentre.AddObserver(this, "PlayerDie");
	}

	/// <summary>
	/// Fires on touch begin rather than on click, so a shot comes as soon as the finger goes down.
	/// </summary>
	void TouchBeganHere () 
	{
		blastsGenerator.Shoot();
	}

	void GamePause () 
	{
		// Clears the inherited clickEnabled flag while paused; GamePlaying sets it again.
		clickEnabled = false;
	}

	void GamePlaying () 
	{
		clickEnabled = true;
	}

	void PlayerDie () 
	{
		// A player death clears clickEnabled just as pause does, and only GamePlaying sets it
		// back.
		clickEnabled = false;
	}
}
