/// <summary>
/// Water motion modes: directional, island, flowmap or still.
/// </summary>
public enum WaterMovementType
{
    directional,
    island,
    flowmap,
    still
}
