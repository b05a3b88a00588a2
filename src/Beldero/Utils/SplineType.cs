/*
 * Four curve interpolation kinds, numbered 0 to 3, from linear to Hermite.
 */
namespace Beldero.Utils
{
    public enum SplineType
    {
        Linear = 0,
        Cubic = 1,
        Catmull = 2,
        Hermite = 3
    }
}
