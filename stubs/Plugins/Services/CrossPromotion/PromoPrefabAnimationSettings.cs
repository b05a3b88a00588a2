// Stand-in for the cross-promotion service: the animation settings of a promo prefab.
using System;

namespace MTK.Services.CrossPromotion
{
    /// <summary>
    /// How a promo icon or banner prefab animates; a settings field type only.
    /// </summary>
    [Serializable]
    public class PromoPrefabAnimationSettings
    {
    }
}
