using UnityEngine;

/// <summary>
/// A pickup dropped by a dead enemy: when the player touches it, it hands its value to the HUD as
/// cash, health or time, and goes.
/// </summary>
public class Bonus : MonoBehaviour
{
	public enum BonusType
	{
		CASH,
		HEALTH,
		TIME
	}

	public BonusType bonusType;
	public int value;
	bool picked;

	void OnTriggerEnter(Collider other)
	{
		if (picked || !other.CompareTag(Constants.TANK3D_TAG_PLAYER))
			return;
		HudScript hud = FindObjectOfType<HudScript>();
		if (hud == null)
			return;
		picked = true;
		switch (bonusType)
		{
		case BonusType.CASH:
			hud.onCashPicked(value);
			break;
		case BonusType.HEALTH:
			hud.onHealthPicked(value);
			break;
		case BonusType.TIME:
			hud.onTimePicked(value);
			break;
		}
		Destroy(gameObject);
	}
}
