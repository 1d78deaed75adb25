using UnityEngine;

//manage game eye difciculty
public class EyesControl : MonoBehaviour 
{
	/// <summary>
	/// Keeps a pool of 8 eyes under this object and shows or hides them to match a requested count.
	/// </summary>
	public GameObject eyesGM;

	int eyesNumber;//eyes alive in the area

	GameObject[] eyesList=new GameObject[8];

	//----
	void Awake()
	{
		for(int i=0; 8 > i; i++)
		{	
			GameObject produceEye = Instantiate(eyesGM, Vector3.up*10, Quaternion.identity) as GameObject;
			produceEye.transform.parent=transform;

			eyesList[i]=produceEye;
		}
	}

	//---
	public void  NumberOfEyes (int numberOf)
	{
		// The count must be 0..8, or the index runs out of range; eyes are shown and hidden
		// last-in first-out.
		while(numberOf != eyesNumber)
		{
			if(numberOf > eyesNumber)
			{
				//---show up the eye in the list of 8 mooves
				eyesList[eyesNumber].gameObject.SetActive(true);
				eyesNumber++;
			}
			else if(numberOf < eyesNumber)
			{
				eyesNumber--;
				eyesList[eyesNumber].gameObject.GetComponent<EyePositionMove>().HideTheEye();//with effect before destroying it
			}
			//---
		}
		//--
	}
}
