/*
 * Drives a ride to the star wheel and checks its rewards. The helpers collect a set number of
 * sheriff stars, crash to reach the StarScreen, and spin by tapping stop and letting the arrow
 * enter a named slot. The tests check that a spin spends a star and credits coins through a gift
 * popup. They check that the wheel comes back while stars remain and the summary follows the last
 * one. They check that a special reward is owned, or falls back to coins once everything is owned,
 * and that explosives return to the ride under the rider.
 */
using UnityEngine;
using Xunit;

public class WheelTests : RideTest
{
	Reward Slot(string name)
	{
		return GameObject.Find(name).GetComponent<Reward>();
	}

	void ToTheWheelWithStars(int stars)
	{
		StartRide();
		// Each time the horse enters a SheriffStar, one star is added.
		for (int i = 0; i < stars; i++) Run("enter Horse SheriffStar");
		CrashAndSkip();
		Assert.NotNull(GameObject.Find("StarScreen(Clone)"));
	}

	void Spin(string slot)
	{
		Run("tap btnStopWheel", "enter Arrow " + slot, "wait 15");
	}

	[Fact]
	public void StopSpendsAStarAndACoinRewardIsCreditedThroughTheGift()
	{
		ToTheWheelWithStars(2);
		Assert.Contains("txtUserStars: 2", Printed());
		int coins = Controller.userInfo.Coins;
		Spin("Slot1");
		// The ride began with 2 stars, so one spin leaves 1.
		Assert.Equal(1, Recollectable.instance.sheriffStar);
		int reward = Slot("Slot1").coinReward;
		Assert.Equal(coins + reward, Controller.userInfo.Coins);
		Assert.Contains("CoinGift/txtCoinDes: You won " + reward + " coins", Printed());

		Run("tap btnCollect", "wait 0.2");
		Assert.Null(GameObject.Find("GiftPopUp(Clone)"));
		Assert.NotNull(GameObject.Find("StarScreen(Clone)"));
		Assert.True(GameObject.Find("Wheel").GetComponent<Wheel>().rotationSpeed > 0);

		Spin("Slot1");
		Run("tap btnCollect", "wait 0.2");
		Assert.NotNull(GameObject.Find("Summary(Clone)"));
	}

	[Fact]
	public void ASpecialRewardIsOwned()
	{
		ToTheWheelWithStars(1);
		Reward special = Slot("Slot4");
		special.FindSpecialReward();
		Spin("Slot4");
		Assert.Contains(special.specialRewardProd, Controller.userInfo.allProductsOwned);
		Assert.True(GameObject.Find("GiftPopUp(Clone)/Content/SpecialGift") != null);

		foreach (Product product in Controller.products.allProducts)
			if (!Controller.userInfo.allProductsOwned.Contains(product)) Controller.userInfo.BuyItem(product, true);
		special.FindSpecialReward();
		Assert.Null(special.specialRewardProd);
		// With every product owned there is no special product, and the reward falls back to
		// 1000–1500 coins.
		Assert.InRange(special.coinReward, 1000, 1500);
	}

	[Theory]
	[InlineData("Slot2", "Dynamite(Clone)", "DinamyteGift")]
	[InlineData("Slot3", "TNT(Clone)", "TntGift")]
	public void AnExplosiveGoesBackToTheRideUnderTheRiderAndThrowsHimFurther(string slot, string explosive, string gift)
	{
		ToTheWheelWithStars(2);
		Slot(slot).ExplosiveReward();
		Spin(slot);
		Assert.True(GameObject.Find("GiftPopUp(Clone)/Content/" + gift) != null);
		Run("tap btnCollect", "wait 0.2");
		Assert.Null(GameObject.Find("StarScreen(Clone)"));
		Assert.True(Controller.isGameStarted);
		GameObject placed = GameObject.Find(explosive);
		Assert.Equal(Rider.characterHead.transform.position.z, placed.transform.position.z);

		Rigidbody pelvis = GameObject.Find("Bip001 Pelvis").rigidbody;
		float before = pelvis.velocity.z;
		Run("enter Rider " + explosive);
		// The blast must raise the pelvis's forward speed by more than 15. After that the collider
		// is off, so entering again 1.5 s later plays no explosion.
		Assert.True(pelvis.velocity.z > before + 15);
		Assert.False(placed.collider.enabled);
		Printed();
		Run("wait 1.5", "enter Rider " + explosive);
		Assert.DoesNotContain("[sound] explosion", Printed());
	}
}
