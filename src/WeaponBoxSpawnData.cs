/*
 * Holds one inspector-set weapon index on its object.
 */
using UnityEngine;

public class WeaponBoxSpawnData : MonoBehaviour {
	
	public int weaponNumber;
}
