/*
 * Whether a promotion icon stays static (0) or moves dynamically (1).
 */
namespace MTK.Services.CrossPromotion
{
    public enum IconMovementType
    {
        Static = 0, 
        Dynamic = 1
    }
}
