/*
 * Declares an empty component that adds no behaviour to the object it sits on.
 */
using UnityEngine;

public class BridgeAI : MonoBehaviour
{
}
