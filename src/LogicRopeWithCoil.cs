/*
 * Extends or retracts an UltimateRope while the on-screen down or up buttons are held. The four
 * button handlers only set press flags, and Update turns those flags into a target extension each
 * frame. Each handler also calls GameManager.LateRopeLayerSet and starts the rope sound if it is
 * not already playing.
 */
using UnityEngine;

public class LogicRopeWithCoil : MonoBehaviour {

	public UltimateRope Rope;
	public float RopeExtensionSpeed;
    private GameManager gm;
    private float	m_fRopeExtension;
    bool down_Pressed;
    bool up_Pressed;

    public AudioClip clipRope;
    AudioSource srcRope;

    // Use this for initialization
    void Start () {
        down_Pressed = false;
        up_Pressed = false;
        // Starts the target at the rope's current extension so the first Update does not make the
        // rope jump.
        m_fRopeExtension = (Rope != null) ? Rope.m_fCurrentExtension : 0;
        gm = FindObjectOfType<GameManager>();

        srcRope = gameObject.AddComponent<AudioSource>();
        srcRope.clip = clipRope;
    }
	
	// Update is called once per frame
	void Update () {
        if (down_Pressed)
        {
            m_fRopeExtension += Time.deltaTime * RopeExtensionSpeed;
        }
        if (up_Pressed)
        {
            m_fRopeExtension -= Time.deltaTime * RopeExtensionSpeed;
        }
        if (Rope != null) 
		{
			// Kept between 0 and the rope's extensible length; if both buttons are held, the two
			// steps cancel out.
			m_fRopeExtension = Mathf.Clamp(m_fRopeExtension, 0, Rope.ExtensibleLength);

			// The rope is given only the difference from its current extension: a target of 2.5
			// with a current extension of 2.0 extends it by 0.5.
			Rope.ExtendRope(UltimateRope.ERopeExtensionMode.LinearExtensionIncrement, m_fRopeExtension - Rope.m_fCurrentExtension);
		}

        
    }
    public void OnDown_Down()
    {
        down_Pressed = true;
        gm.LateRopeLayerSet();
        if (!srcRope.isPlaying)
        {
            srcRope.Play();
        }
    }

    public void OnDown_Up()
    {
        
        down_Pressed = false;
        gm.LateRopeLayerSet();

        if (!srcRope.isPlaying)
        {
            srcRope.Play();
        }
    }

    public void OnUP_Down()
    {
        up_Pressed = true;
        gm.LateRopeLayerSet();

        if (!srcRope.isPlaying)
        {
            srcRope.Play();
        }
    }

    public void OnUp_Up()
    {
        up_Pressed = false;
        gm.LateRopeLayerSet();

        if (!srcRope.isPlaying)
        {
            srcRope.Play();
        }
    }


}
