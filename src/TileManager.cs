using UnityEngine;

/// <summary>
/// The scene's track: tiles laid ahead of the rider, the oldest sent back to the pool as the rider
/// leaves a tile's recycle trigger.
/// </summary>
public class TileManager : WorldFactoryForward {

	public static TileManager instance;

	public int tilesAhead = 3;

	public override void Awake () {
		base.Awake();
		instance = this;
	}

	public void CreateTile(){
		TryAddTerrrain();
	}

	public void Recycle(){
		if(used.Count > 0)
			used[0].DeleteFromUsed();
	}

	public void SendAllToPool(){
		while(used.Count > 0)
			used[0].DeleteFromUsed();
		curTerrainEnd = singleTransform.position;
	}

	/// <summary>
	/// Lays the tiles ahead for a ride.
	/// </summary>
	public void Init(){
		while(used.Count < tilesAhead)
			CreateTile();
	}
}
