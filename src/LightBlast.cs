/*
 * Light blast visual that freezes its animator on pause and restores normal speed on play. The
 * ShotDone coroutine stops the animation and hides the renderer, then waits for the audio to
 * finish before destroying the object.
 */
using UnityEngine;
using System.Collections;

public class LightBlast : MonoBehaviour {

    public Renderer lightRenderer;
    private Animator lightAnim;

    private void Awake()
    {
        lightAnim = GetComponent<Animator>();

        NotificationCentre.AddObserver(this, "GamePause");
        NotificationCentre.AddObserver(this, "GamePlaying");
    }

    private IEnumerator ShotDone()
    {
        lightAnim.speed = 0;
        lightRenderer.enabled = false;

        while (audio.isPlaying) yield return null;

        Destroy(gameObject);        
    }

    private void GamePause()
    {
        lightAnim.speed = 0;
    }

    private void GamePlaying()
    {
        lightAnim.speed = 1;
    }

}
