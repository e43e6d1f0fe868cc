/// <summary>
/// The weapons the player's buttons switch to, as indexes into
/// AttackAnimationEventReciever.playerHandComponents; the values are those of its playerComponents.
/// </summary>
public enum WeaponTypes
{
	FireExtinguisher = (int)AttackAnimationEventReciever.playerComponents.fire_extinguisher,
	HoseSprinkler = (int)AttackAnimationEventReciever.playerComponents.hose,
	Magic = (int)AttackAnimationEventReciever.playerComponents.magicMove,
	Sword = (int)AttackAnimationEventReciever.playerComponents.sword
}
