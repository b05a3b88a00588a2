/*
 * Five grayscale conversion modes, numbered 0 to 4 in declaration order.
 */
namespace Beldero.Utils
{
    public enum GrayscaleMode
    {
        Lightness = 0,
        Luminosity = 1,
        Average = 2,
        Perceived = 3,
        W3C = 4
    }
}
