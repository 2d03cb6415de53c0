/*
 * Signed direction values: Reverse is -1, Forward is 1, and Toggle is 0.
 */
using DG.Tweening;

namespace GARVADEX.Tween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
