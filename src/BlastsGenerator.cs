/*
 * BlastNames holds the identifiers, costs, fire delays, damage values and menu text for three
 * blasts, and BlastsGenerator spawns whichever blast is saved. On Awake the generator reads the
 * chosen blast name and delay from saved preferences, and falls back to the light blast. Each
 * later Shoot call instantiates the matching prefab at shootTrans, but only once the delay has
 * passed since the previous shot.
 */
using UnityEngine;

public class BlastNames
{
    public const string LightBlast = "default-blast";
    /// <summary>
    /// Shoot switches on these exact strings, so a saved name must match them; any other value
    /// fires the light blast.
    /// </summary>
    public const string Swirl = "first-blast";
    public const string Wave = "second-blast";

    public const int SwirlCost = 1500;
    public const int WaveCost = 4000;

    public const float LightDelay = 0.1f;
    public const float SwirlDelay = 1f;
    public const float WaveDelay = 0.7f;

    public const float LightDamage = 15f;
    public const float SwirlDamage = 100f;
    public const float WaveDamage = 50;

    public const string LightDescription = "Default blast, use it to defeat enemies.\nVelocity: Fast\nRange: Short\nDamage: Low";
    public const string SwirlDescription = "A vortex of energy.\nVelocity: Slow\nRange: Medium\nDamage: High";
    public const string WaveDescription = "Generate large wave of power!\nVelocity: Medium\nRange: Long\nDamage: Medium";

    
    public const string LightTitle = "Light Blast";
    public const string SwirlTitle = "Swirl Blast";
    public const string WaveTitle = "Wave Blast";

    public const string SwirlEnabling = "Open at least three treasures in one level.";
    public const string WaveEnabling = "Gain 5000 points";
}

public class BlastsGenerator : MonoBehaviour {

	public Transform shootTrans;
	
	public GameObject shotLight;
	public GameObject shotSwirl;
    public GameObject shotWave;
    
    private string shotName;
	private float shotsDelay;
	
	private float lastShot = 0;

	private void Awake(){
        shotName = PreviewLabs.PlayerPrefs.GetString("blastName", BlastNames.LightBlast);
        shotsDelay = PreviewLabs.PlayerPrefs.GetFloat("blastDelay", BlastNames.LightDelay);
	}
	
	public void Shoot(){
		// The elapsed time must strictly exceed the delay: with the light delay of 0.1 s and a
		// shot at 5.0, a call at 5.05 does nothing and one at 5.11 fires and restarts the clock.
		if(Time.time-lastShot>shotsDelay){

            switch (shotName)
            {
                case BlastNames.Swirl:
                    Instantiate(shotSwirl, shootTrans.position, shootTrans.rotation);
                    break;
                case BlastNames.Wave:
                    Instantiate(shotWave, shootTrans.position, shootTrans.rotation);
                    break;
                default:
                    Instantiate(shotLight, shootTrans.position, shootTrans.rotation);
                    break;
            }
			
			lastShot = Time.time;
		}		
	}
	
	private Vector3 RandomPosition(){
		float max = .3f;
		return new Vector3(Random.Range(-max,max)+shootTrans.position.x,0,Random.Range(-max,max)+shootTrans.position.z);
	}	
	
}
