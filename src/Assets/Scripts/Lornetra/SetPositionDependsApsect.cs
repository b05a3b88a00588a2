/*
 * Chooses one of four inspector local positions from the main camera's width-to-height ratio at
 * Start; a field left at zero counts as unset and keeps the current position.
 */
using UnityEngine;

namespace Assets.Scripts.Lornetra
{
    public class SetPositionDependsApsect : MonoBehaviour
    {
        public Vector3 Aspect3x2;
        public Vector3 Aspect16x10;
        public Vector3 Aspect16x9;
        public Vector3 Aspect195x9;

        void Start()
        {
            var aspect = Camera.main.aspect;
            // Bands are portrait ratios: a 1080x1920 screen gives 0.5625 and uses Aspect16x9;
            // anything above 0.635 uses Aspect3x2.
            if (aspect <= 0.47f)
            {
                if (Aspect195x9 != Vector3.zero)
                    transform.localPosition = Aspect195x9;
            }
            else if (aspect <= 0.57f)
            {
                if (Aspect16x9 != Vector3.zero)
                    transform.localPosition = Aspect16x9;
            }
            else if (aspect <= 0.635f)
            {
                if (Aspect16x10 != Vector3.zero)
                    transform.localPosition = Aspect16x10;
            }
            else
            {
                if (Aspect3x2 != Vector3.zero)
                    transform.localPosition = Aspect3x2;
            }
        }
    }
}
