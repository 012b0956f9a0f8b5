/*
 * Holds a set of alternative ball objects plus a normal ball and switches which one is visible,
 * keeping at most one alternative active.
 */
using System;
using UnityEngine;

[Serializable]
public class BallTheme
{

	public GameObject[] BallObjects;

	public GameObject NormalBallObject;

	public void ActivateBall(int index)
	{
	    if (NormalBallObject.activeInHierarchy)
	    {
	        NormalBallObject.SetActive(false);
	    }

        for (int i = 0; i < BallObjects.Length; i++)
		{
			if(i==index)
				BallObjects[i].SetActive(true);

			else if(BallObjects[i].activeInHierarchy)
				BallObjects[i].SetActive(false);

		}

	}

    public void RevertToNormal()
    {
        // An index of -1 matches no slot, so every alternative ball is turned off before the
        // normal ball is shown.
        ActivateBall(-1);
        NormalBallObject.SetActive(true);
    }

	

}
