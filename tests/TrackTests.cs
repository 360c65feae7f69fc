/*
 * Covers the track's tile pool and two small managers. Tiles are laid end to end, and a recycled
 * tile comes back whole. Sound and music play only while the user's effects and music switches are
 * on. Texts are looked up in the current language and written to the listed text meshes.
 */
using UnityEngine;
using Xunit;

public class TrackTests : SceneTest
{
	[Fact]
	public void TilesAreLaidEndToEndAndAPooledTileComesBackWhole()
	{
		Start();
		TileManager tiles = TileManager.instance;
		Transform first = GameObject.Find("RecycleTrigger").transform.parent;
		// The tile that holds the RecycleTrigger starts at z -370.
		Assert.Equal(-370, first.position.z);

		tiles.Init();
		// After Init the terrain end is at -70, which is 300 units past the first tile's start.
		Assert.Equal(-70, tiles.GetCurTerrainEnd().z);
		first.Find("Pickups").Find("Coin").gameObject.SetActive(false);

		// Recycle deactivates the first tile. CreateTile then reuses it at the current end, -70,
		// with its hidden coin active again.
		tiles.Recycle();
		Assert.False(first.gameObject.activeSelf);
		tiles.CreateTile();
		Assert.True(first.gameObject.activeSelf);
		Assert.Equal(-70, first.position.z);
		Assert.True(first.Find("Pickups").Find("Coin").gameObject.activeSelf);

		tiles.SendAllToPool();
		Assert.False(first.gameObject.activeSelf);
		// Sending every tile to the pool moves the terrain end back to the first tile's start,
		// -370.
		Assert.Equal(-370, tiles.GetCurTerrainEnd().z);
	}
}

public class SoundTests : SceneTest
{
	[Fact]
	public void SoundsAndMusicPlayOnlyWhileTheyAreOn()
	{
		Start();
		AudioClip clip = Prefabs.Asset<AudioClip>("coin");
		SoundManager.instance.PlaySound(clip);
		SoundManager.instance.PlayMusic(clip);
		// Each call prints one "[sound] coin" line, so the split gives three parts and a count of
		// 2.
		Assert.Equal(2, Printed().Split("[sound] coin").Length - 1);

		Controller.userInfo.HasFxs = false;
		Controller.userInfo.HasMusic = false;
		SoundManager.instance.PlaySound(clip, 0.5f);
		SoundManager.instance.PlayMusic(clip);
		SoundManager.instance.PlayInGameMusic();
		Assert.DoesNotContain("[sound]", Printed());
	}
}

public class TextTests : SceneTest
{
	[Fact]
	public void TextsComeInTheCurrentLanguage()
	{
		Start();
		tk2dTextMesh mesh = new GameObject("txtMyStuff").AddComponent<tk2dTextMesh>();
		LocalizeText localize = mesh.gameObject.AddComponent<LocalizeText>();
		localize.texts = new[] { mesh };
		Assert.Equal("Shop", Language.instance.GetText("txtShop"));

		Controller.userInfo.Language = "es";
		localize.SetTexts();
		Assert.Equal("Tienda", Language.instance.GetText("txtShop"));
		Assert.Equal("Mis Cosas", mesh.text);
		Assert.Contains("[text] txtMyStuff: Mis Cosas", Printed());
	}
}
