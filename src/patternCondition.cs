/*
 * Shows up for number 0 and down for any other value, hiding the other object.
 */
using UnityEngine;

public class patternCondition : MonoBehaviour {
	public GameObject up;
	public GameObject down;
	public void setPattern(int number)
	{
		if(number == 0)
		{
			up.SetActive(true);
			down.SetActive(false);
		}
		else
		{
			down.SetActive(true);
			up.SetActive(false);
		}
		
	}
	
	
}
