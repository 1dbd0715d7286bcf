// Stand-in for Unity's Standard Assets camera rigs (UnityStandardAssets.Cameras): they keep the target and
// settings the game gives them; no camera is moved or drawn.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class FreeLookCam : MonoBehaviour
    {
        public float m_LookAngle;
        public float m_TiltAngle;
        public float m_TiltMax = 75f;
        Transform target;

        public Transform Target
        {
            get { return target; }
        }

        public void SetTarget(Transform newTransform)
        {
            target = newTransform;
        }
    }

    public class ProtectCameraFromWallClip : MonoBehaviour
    {
        public float closestDistance = 0.5f;
    }

    public class LookatTarget : MonoBehaviour
    {
        Transform target;

        public Transform Target
        {
            get { return target; }
        }

        public void SetTarget(Transform newTransform)
        {
            target = newTransform;
        }
    }
}
