using UnityEngine;

/// <summary>
/// A factory of pieces; a piece hands itself back through DeleteCurrent.
/// </summary>
public abstract class AbstractElementFactory : Abstract {

	public abstract void DeleteCurrent(AbstractTag element);
}
