// Stand-in for the cross-promotion service: a copy of a promo icon placed in the scene.
using UnityEngine;

namespace MTK.Services.CrossPromotion
{
    /// <summary>
    /// A promo icon copy the game places; it can be moved under another parent or destroyed.
    /// </summary>
    public class PromoIconCopy : MonoBehaviour
    {
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            transform.SetParent(parent, worldPositionStays);
        }

        public void DestroyThisCopy()
        {
            Destroy(gameObject);
        }
    }
}
