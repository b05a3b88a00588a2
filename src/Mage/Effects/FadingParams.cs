namespace Mage.Effects
{
    /// <summary>
    /// Default screen fading parameters in AppSettings; none are read yet.
    /// </summary>
    [System.Serializable]
    public class FadingParams
    {
    }
}
