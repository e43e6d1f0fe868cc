/*
 * Stores a weapon index and activates that weapon when the index fits the array.
 */
using UnityEngine;

public class ActivateWeapons : MonoBehaviour {
	
	public GameObject[] weapons;
	
	public int weaponNumber;
	
	public void activateWeapon(int num)
	{
	   weaponNumber = num;	
	   if(weaponNumber < weapons.Length)
		{
		 weapons[weaponNumber].SetActive(true);	
		}
		
		
	}
}
