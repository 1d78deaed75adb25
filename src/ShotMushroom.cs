/*
 * Mushroom shot that pauses and resumes its animator with the game. ShotDone stops the animation,
 * hides the given mesh and disables the collider. It then waits for the audio before destroying
 * the object.
 */
using UnityEngine;
using System.Collections;

public class ShotMushroom : MonoBehaviour {

    public Renderer makuraMesh;
    private Animator mushRoomAnim;

    private void Awake()
    {
        mushRoomAnim = GetComponent<Animator>();
        NotificationCentre.AddObserver(this, "GamePause");
        NotificationCentre.AddObserver(this, "GamePlaying");
    }

    private IEnumerator ShotDone()
    {
        mushRoomAnim.speed = 0;
        makuraMesh.enabled = gameObject.collider.enabled = false;

        while (audio.isPlaying) yield return null;

        Destroy(gameObject);

    }

    private void GamePause()
    {
        mushRoomAnim.speed = 0;
    }

    private void GamePlaying()
    {
        mushRoomAnim.speed = 1;
    }
}
