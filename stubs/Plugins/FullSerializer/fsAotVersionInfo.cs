// Stand-in for the FullSerializer plug-in: the version record of an ahead-of-time converter.

namespace FullSerializer
{
    /// <summary>
    /// Describes the model an ahead-of-time converter was generated for.
    /// </summary>
    public sealed class fsAotVersionInfo
    {
    }
}
