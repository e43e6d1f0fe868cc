using UnityEngine;

/// <summary>
/// The menu's energy bar: its bar is scaled along x to the energy's share of the maximum.
/// </summary>
public class EnergyBar : MonoBehaviour
{
	public Transform bar;
	public float maxEnergy = 10f;

	public void updateBar(float energy)
	{
		Transform target = bar != null ? bar : transform;
		// 7 of 10 energy gives an x scale of 0.7; y and z keep their values.
		float fill = Mathf.Clamp01(energy / maxEnergy);
		target.localScale = new Vector3(fill, target.localScale.y, target.localScale.z);
	}
}
