/// <summary>
/// Fade modes: in, out, both, or each after a collision.
/// </summary>
public enum FadeInOutStatus
{
    In,
    Out,
    InOut,
    In_OutAfterCollision,
    InAfterCollision,
    OutAfterCollision,
    InOutAfterCollision
}
