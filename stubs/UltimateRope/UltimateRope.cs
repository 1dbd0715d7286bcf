// Stand-in for the Ultimate Rope Editor package's UltimateRope: the rope's extension, moved within
// 0..ExtensibleLength; no rope is simulated or drawn.
using UnityEngine;

public class UltimateRope : MonoBehaviour
{
    public enum ERopeExtensionMode
    {
        CoilRotationIncrement,
        LinearExtensionIncrement
    }

    public float ExtensibleLength = 10f;
    public float m_fCurrentExtension;

    public void ExtendRope(ERopeExtensionMode eRopeExtensionMode, float fIncrement)
    {
        m_fCurrentExtension = Mathf.Clamp(m_fCurrentExtension + fIncrement, 0f, ExtensibleLength);
    }
}
