using UnityEngine;

//eye tengue range to decide which direction will the tongue go
public class EyeTongueTrigger : MonoBehaviour 
{
	public Animator eyeAnim;

	ForestControls forestControl;
	//----
	void Awake()
	{
		forestControl=GameObject.FindGameObjectWithTag("GameController").GetComponent<ForestControls>();
	}
	//---when makura leaves the tongue area
	void  OnTriggerExit(Collider other)
	{
		if(other.CompareTag("makuraPlayer"))
		{
			eyeAnim.SetBool("Attack",false);
		}
	}

	//----- when makura gets in the tongue zone
	void  OnTriggerEnter(Collider other)
	{
		//hardcore, tongue appears with difficulty
		if(other.CompareTag("makuraPlayer"))
		{
			// Above 5 the tongue always attacks; otherwise the chance is 1 in (7 - difficulty),
			// e.g. 1 in 7 at 0.
			if(forestControl.GetGameDifficulty() > 5)
			{
				eyeAnim.SetBool("Attack",true);
			}
			else if(Random.Range(forestControl.GetGameDifficulty(), 7) == 6)
			{
				eyeAnim.SetBool("Attack",true);
			}
		}
	}
}
