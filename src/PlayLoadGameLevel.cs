/*
 * Difficulty button in the level pop-up: a click compares its difficultyLevel with the stored
 * count of unlocked levels, then either shows a lock message or runs LoadLevel. LoadLevel shuts
 * off menu touch, slides the menus away, starts the screen fade, hides the sibling buttons and
 * texts, stores the chosen difficulty, and loads the scene named in MenuControls.sceneNameLevel
 * one second later.
 */
using UnityEngine;
using System.Collections;

public class PlayLoadGameLevel : TouchTextureCTRL
{
    public GameObject levelOtherOne;
    public GameObject levelOtherTwo;

    public GameObject levelTexts;

    public int difficultyLevel=1; //is it easy or normal?
    
    private MenuControls gameControlScript;
    /// <summary>
    /// Read again from storage on every click, so an unlock saved since the last click is seen.
    /// </summary>
    private int numLevelsEnabled;
	
	void Awake()
	{	
		gameControlScript=GameObject.FindGameObjectWithTag("GameController").GetComponent<MenuControls>();
	}

    void TouchPhaseClick()
    {
        NotificationCentre.PostNotification (this, "SoundClickButton");

        // With no stored value the default of 1 unlocks only difficulty 1; for example,
        // difficultyLevel 2 against a stored 1 shows the lock text.
        numLevelsEnabled=PreviewLabs.PlayerPrefs.GetInt("numLevelsEnabled",1);

        // Only "forest" is handled, so any other scene name just plays the click sound.
        switch(gameControlScript.sceneNameLevel)
        {
            case "forest":
                if(difficultyLevel<=numLevelsEnabled)
                {
                    StartCoroutine(LoadLevel());
                }
                else
                {
                    // lock
                    if(difficultyLevel==2)
                        levelTexts.guiText.text="Locked!\nSteal at least 2 lanters from\nthe goblin in the easy one!";
                    else
                        levelTexts.guiText.text="Locked!\nSteal at least 4 lanters from\nthe goblin in the normal one!";
                }
            break;
        }
    }

    /// <summary>
    /// The order matters: menu touch is disabled before anything moves, so no further clicks arrive
    /// while the one-second wait runs before the scene changes.
    /// </summary>
    IEnumerator LoadLevel()
    {
        NotificationCentre.PostNotification(this, "SoundtrackOut");
        NotificationCentre.PostNotification(this, "MenuLeftDisableTouch");
        NotificationCentre.PostNotification(this, "MenuRightDisableTouch");

        // Slide off the menus
        gameControlScript.ShowRightMenu(MenuControls.MenusRight.Play);

        // Gradually grow/fade the texture
        NotificationCentre.PostNotification (this, "ScreenFadeOut");
            
        // Then unload and wait to load
        gameControlScript.LoadingGameLevel();

        // Unload levels other ones
        levelOtherOne.SetActive(false);
        levelOtherTwo.SetActive(false);

        levelTexts.SetActive(false);

        guiTexture.enabled=false;
        // Clicks are switched off here as well, so this button cannot start a second load during
        // the wait.
        clickEnabled=false;

        // Store difficulty level selected
        PreviewLabs.PlayerPrefs.SetInt("LevelDifficultySelected",difficultyLevel);
        // Flushed before the scene switch so the stored difficulty is already saved when the new
        // scene starts.
        PreviewLabs.PlayerPrefs.Flush();
        
        yield return new WaitForSeconds(1.0f);

        // Then load second
        Application.LoadLevel(gameControlScript.sceneNameLevel);
    }

    /// <summary>
    /// Runs each time the pop-up enables this object, replacing any lock message left from an
    /// earlier visit.
    /// </summary>
    void OnEnable()
    {
        levelTexts.guiText.text="Choose the difficulty!";
    }
}
