// Stand-in for the CoverShooter asset's third-person camera, a bought asset that is not served:
// only the members that src/ calls.
using UnityEngine;

namespace CoverShooter
{
    public class ThirdPersonCamera : MonoBehaviour
    {
        public static ThirdPersonCamera instence;
        public GameObject crosshair;

        void Awake()
        {
            instence = this;
        }

        public void CrosshairSetUp(bool value)
        {
            crosshair.SetActive(value);
        }
    }
}
