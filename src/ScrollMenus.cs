/*
 * Plain helper, not a component, that eases two pull-indicator textures and shifts a menu object
 * up or down. PullScrollsVisible fades each indicator toward full alpha when its flag is true, or
 * back toward zero otherwise. Each step goes through PullBorder, which leaves its result in
 * newAlpha and newOffset for the caller to read at once. The menu moves by alpha × spaceShiftMenu:
 * down for the top indicator and up for the bottom one.
 */
using UnityEngine;

public class ScrollMenus {

	public float spaceShiftMenu=0.03f;
	public float pullOutForce=0.05f;
	public float pullInForce=0.3f;
	
	public float newAlpha=0f;
	public float newOffset=0f;


	private GameObject topPullScrollGM,bottomPullScrollGM, menuScroll;

	public ScrollMenus(GameObject scroll, GameObject topForce, GameObject bottomForce)
	{
		topPullScrollGM=topForce;
		bottomPullScrollGM=bottomForce;
		menuScroll=scroll;
	}

	public void PullBorder(bool isPulling, float alpha)
	{
		if(isPulling)
		{
			// Example: alpha 0 with pullOutForce 0.05 gives 0.05, so the offset is 0.05 × 0.03 =
			// 0.0015.
			newAlpha=Mathf.Lerp(alpha,1f,pullOutForce);
			newOffset=newAlpha * spaceShiftMenu;
		}
		else
		{
			// Returns faster: alpha 0.5 with pullInForce 0.3 gives 0.35; anything below 0.05 snaps
			// to 0 so the fade ends.
			newAlpha=Mathf.Lerp(alpha,0f,pullInForce);
			if(newAlpha < 0.05f)
			{
				newAlpha=0f;
			}
			newOffset=newAlpha * spaceShiftMenu;
		}
	}

	public void PullScrollsVisible(bool visibleTop, bool visibleBottom)
	{
		// TOP MENU
		if(visibleTop)
		{
			PullBorder(true,topPullScrollGM.guiTexture.color.a);

			// SET ALPHAS

			topPullScrollGM.guiTexture.color = new Color(0.5f,0.5f,0.5f,newAlpha);
						
			// swipe menu
			menuScroll.transform.localPosition = new Vector3(0.0f,-newOffset,0.0f);
		}
		else
		{
			// Once the top alpha is at or below 0.05, the hidden branch no longer touches the
			// texture or the menu.
			if(topPullScrollGM.guiTexture.color.a > 0.05f)
			{
				//do pull OUT
				PullBorder(false,topPullScrollGM.guiTexture.color.a);

				// SET ALPHAS
				topPullScrollGM.guiTexture.color = new Color(0.5f,0.5f,0.5f,newAlpha);
				
				// swipe menu
				menuScroll.transform.localPosition = new Vector3(0.0f,-newOffset,0.0f);
			}
		}
		
		//BOTTOM MENU
		if(visibleBottom)
		{
			PullBorder(true,bottomPullScrollGM.guiTexture.color.a);
			
			// SET ALPHAS
			bottomPullScrollGM.guiTexture.color = new Color(0.5f,0.5f,0.5f,newAlpha);
			
			// When both sides are active in one call, this assignment replaces the position set
			// for the top menu.
			menuScroll.transform.localPosition = new Vector3(0.0f,newOffset,0.0f);
		}
		else
		{
			if(bottomPullScrollGM.guiTexture.color.a > 0.05f)
			{
				PullBorder(false,bottomPullScrollGM.guiTexture.color.a);

				// SET ALPHAS
				bottomPullScrollGM.guiTexture.color = new Color(0.5f,0.5f,0.5f,newAlpha);
				
				menuScroll.transform.localPosition = new Vector3(0.0f,newOffset,0.0f);
			}
		}
	}
}
