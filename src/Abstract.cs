using UnityEngine;

/// <summary>
/// Abstract all objects, all must inherit from this
/// </summary>
public class Abstract : MonoBehaviour {
	
	private Transform _singleTransform;
	private Renderer _singleRenderer;
		
	/// <summary>
	/// Gets the single transform.
	/// </summary>
	/// <value>The single transform.</value>
	public Transform singleTransform{
		get { return _singleTransform; }
		protected set { _singleTransform = value; }
	}
	
	/// <summary>
	/// Gets the single renderer.
	/// </summary>
	/// <value>The single renderer.</value>
	public Renderer  singleRenderer {
		get { return _singleRenderer; }
		protected set { _singleRenderer = value; }
	}
	
	/// <summary>
	/// Awakes this object.
	/// </summary>
	public virtual void  Awake () {
		// Cached once. Subclasses overriding Awake must call base.Awake, or singleTransform stays
		// null.
		singleTransform = transform;
		// Null when the object has no Renderer.
		singleRenderer = renderer;
	}
}
