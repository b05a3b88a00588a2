/*
 * Serializable fade directions, In and Out, each with a Continued variant.
 */
namespace Mage.Effects
{
    [System.Serializable]
    public enum MageAppFadingMode
    {
        In = 0,
        InContinued = 1,
        Out = 2,
        OutContinued = 3
    }
}
