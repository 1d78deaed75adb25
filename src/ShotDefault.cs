/*
 * Shot that plays a sprite-sheet animation while turning to face the camera on the horizontal
 * plane. When the animation ends it disables its collider and renderer, then destroys itself once
 * its sound ends.
 */
using UnityEngine;
using System.Collections;

public class ShotDefault : MonoBehaviour {

    private Transform cameraTrans;

    public int columns = 2;
    public int rows = 2;

    public float framesPerSecond = 15f;
		
	private void Awake(){
        // A private material copy keeps the tiling changes from affecting other objects that share
        // the original.
        renderer.sharedMaterial = (Material)Instantiate(renderer.sharedMaterial);

        Vector2 size = new Vector2(1.0f / columns, 1.0f / rows);
        renderer.sharedMaterial.SetTextureScale("_Emissive", size);

		cameraTrans = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Transform>();
		
        transform.LookAt(new Vector3(cameraTrans.position.x,0,cameraTrans.position.z));

		StartCoroutine(UpdateTiling());
	}
	
	private void Update () {
		transform.LookAt(new Vector3(cameraTrans.position.x,0,cameraTrans.position.z));
	}

    private IEnumerator UpdateTiling()
    {
        for (int index = 0; index < 8; )
        {

            // The x offset is the fractional part of index/columns: with 2 columns and 2 rows,
            // index 3 gives (0.5, 0.5).
            Vector2 offset = new Vector2((float)index / columns - (index / columns), (float)(index / columns) / rows);
            renderer.sharedMaterial.SetTextureOffset("_Emissive", offset);


            yield return new WaitForSeconds( 1.0f / framesPerSecond);

            index++;

            // The sphere collider rises 0.3 per frame for the first five frames.
            if (index < 6)
                gameObject.GetComponent<SphereCollider>().center += new Vector3(0, .3f, 0);
        }

        gameObject.GetComponent<SphereCollider>().enabled = false;
        renderer.enabled = false;

        while (audio.isPlaying) yield return null;

        Destroy(gameObject);

    }

}
