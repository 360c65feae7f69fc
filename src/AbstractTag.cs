using UnityEngine;

public class AbstractTag : Abstract {
	
	protected AbstractElementFactory	abstractElementFactory;
	
	/// <summary>
	/// Adds the factory, to alloww remove from its list later
	/// </summary>
	/// <param name='inabstractElementFactory'>
	/// Inabstract element factory.
	/// </param>
	public void addFactory(AbstractElementFactory inabstractElementFactory){
		
		abstractElementFactory	=	inabstractElementFactory;
		
	}
	
	
	/// <summary>
	/// Deletes from factory
	/// </summary>
	public virtual void DeleteFromUsed(){
		// addFactory must have been called first, or abstractElementFactory is null and this
		// throws.
		abstractElementFactory.DeleteCurrent(this);
	}
	
	
	/// <summary>
	/// Reinitializes this element.
	/// </summary>
	public virtual void ReStart(){
		//needs to be overriden by subclasses.
	}
}
