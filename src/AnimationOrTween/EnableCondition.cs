/*
 * Enable behavior: do nothing (0) or enable and then play (1).
 */
namespace AnimationOrTween
{
        public enum EnableCondition
        {
                DoNothing = 0,
                EnableThenPlay,
        }
}
