using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays terrain pieces end to end along z, each sizeOfPlane long, reusing pieces sent back to the
/// pool before making new ones.
/// </summary>
public class WorldFactoryForward : AbstractElementFactory {

	public SingleTerrainTag[] terrainPrefabs;

	protected List<SingleTerrainTag> used = new List<SingleTerrainTag>();
	protected List<SingleTerrainTag> pool = new List<SingleTerrainTag>();
	protected Vector3 curTerrainEnd;

	public override void Awake () {
		base.Awake();
		curTerrainEnd = singleTransform.position;
	}

	public Vector3 GetCurTerrainEnd(){
		return curTerrainEnd;
	}

	/// <summary>
	/// Lays the next piece at the current end: a pooled one comes back whole, with its recycle
	/// trigger enabled and its pickups shown.
	/// </summary>
	public void TryAddTerrrain(){
		SingleTerrainTag terrain;
		if(pool.Count > 0){
			terrain = pool[Random.Range(0, pool.Count)];
			pool.Remove(terrain);
		}else{
			GameObject prefab = terrainPrefabs[Random.Range(0, terrainPrefabs.Length)].gameObject;
			terrain = ((GameObject)Instantiate(prefab)).GetComponent<SingleTerrainTag>();
			terrain.addFactory(this);
		}
		terrain.transform.position = curTerrainEnd;
		terrain.gameObject.SetActive(true);
		foreach(Collider c in terrain.GetComponentsInChildren<Collider>(true)){
			if(c.gameObject.layer == GameController.instance.lManager.RECYCLETILE_LAYER)
				c.enabled = true;
		}
		foreach(CurrencyRandom currency in terrain.GetComponentsInChildren<CurrencyRandom>(true)){
			currency.ChooseRandomCurrency();
		}
		Debug.Log(terrain.name + " laid at " + curTerrainEnd.z);
		curTerrainEnd += Vector3.forward * terrain.sizeOfPlane;
		used.Add(terrain);
	}

	public override void DeleteCurrent(AbstractTag element){
		SingleTerrainTag terrain = (SingleTerrainTag)element;
		used.Remove(terrain);
		terrain.gameObject.SetActive(false);
		pool.Add(terrain);
		Debug.Log(terrain.name + " back to the pool");
	}
}
