namespace Mage.Effects
{
    /// <summary>
    /// Default dimmed back screen parameters in AppSettings; none are read yet.
    /// </summary>
    [System.Serializable]
    public class BackScreenParams
    {
    }
}
