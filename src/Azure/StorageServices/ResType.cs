/*
 * Distinguishes the two storage resource kinds: a container (0) or a single blob (1).
 */
namespace Azure.StorageServices
{
    public enum ResType
    {
        container = 0,
        blob = 1
    }
}
