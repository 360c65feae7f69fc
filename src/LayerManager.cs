using UnityEngine;

//Esta clase representa todas las layers (capas) que vamos a usar
public class LayerManager
{
	/// <summary>
	/// Each value must match the layer index set in the Unity project settings. Unity layers range
	/// from 0 to 31.
	/// </summary>
	public readonly int DOWNO_LAYER=11;
	public readonly int DOWNEXPLO_LAYER=12;
	public readonly int RECYCLETILE_LAYER=15;
	public readonly int UPO_LAYER=10;
	public readonly int COIN_LAYER=13;
	public readonly int GOLD_LAYER=21;
	public readonly int SHERRIF_LAYER=14;
	public readonly int TNT_BARREL=22;
	public readonly int DINAMYTE=24;
	public readonly int TRIGGERANIM=23;
	public readonly int BUTTON=26;

	public readonly int FLOOR=29;

}
