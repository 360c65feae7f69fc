using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Class that has a list of all elements that are attached to the terrain, and the terrain size
/// when activated, all elements should move forward.
/// </summary>
public class SingleTerrainTag : AbstractTag  {
	
	/// <summary>
	/// size of plane. Should be square.
	/// </summary>
	public float	sizeOfPlane;

	protected List<AbstractTag>		AllElements = new List<AbstractTag>();

	
	/// <summary>
	/// Pushs to all elements.
	/// </summary>
	/// <param name='inobj'>
	/// Inobj.
	/// </param>
	public void PushToAllElements(AbstractTag inobj){
		// No duplicate check; the same element can be pushed twice.
		AllElements.Add(inobj);
	}

	/// <summary>
	/// Gets all elements.
	/// </summary>
	/// <returns>
	/// The all elements.
	/// </returns>
	public List<AbstractTag> GetAllElements(){
		// Returns the live list, so callers' changes affect this terrain.
		return AllElements;
	}
	

	/// <summary>
	/// Deletes all current elements.
	/// </summary>
	public void RemakeAllElementsList() {
		// A new list replaces the old one, so lists returned earlier keep their elements.
		AllElements = new List<AbstractTag>();
	}
}
