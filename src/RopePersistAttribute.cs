using UnityEngine;

/// <summary>
/// An attribute with no data; it only marks the target it decorates.
/// </summary>
public class RopePersistAttribute : System.Attribute {
	public RopePersistAttribute() {}
}
