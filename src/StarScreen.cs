/*
 * Runs a prize wheel paid for with sheriff stars at the end of a run. Reset shows the star count,
 * resets the wheel and rewards, and forwards taps on Button objects to their OnTap. Tapping the
 * stop button spends one star and stops the wheel, with taps cut off meanwhile. GetReward turns a
 * reward into coins, a product, or a TNT or dynamite gift popup. Coin and product popups call back
 * into SetUserCoins, which offers another spin while stars remain or moves to the summary screen;
 * TNT and dynamite return straight to gameplay.
 */
using UnityEngine;

public class StarScreen : MonoBehaviour {

    public tk2dTextMesh userStars;
		public tk2dTextMesh userStarsS;

    public Button btnStopWheel;
    public Wheel wheel;

    private int _coinReward;

    private Button _btn;

    public Reward[] rewards;

    /// <summary>
    /// Holds the run results passed to Reset, read only when leaving for the summary screen.
    /// </summary>
    private InGameData _iD = new InGameData(); 
    private InGameManager iG;

	public tk2dTextMesh[] screenTexts;

    public void Reset(InGameData iD, InGameManager inGameScreen)
    {
				Language.instance.GetText(screenTexts);
				iG = inGameScreen ;
				GameController.instance.Hidebanner(false);

        animation.Play();
        // From here until the stop button is tapped, a tap on any object with a Button component
        // reaches its OnTap.
        Suscribe();
        _iD = iD;
				string starsCount = Recollectable.instance.sheriffStar.ToString();
				userStarsS.text = starsCount;
        userStars.text = starsCount;

        userStars.Commit();
				userStarsS.Commit();
				
				GameController.instance.LogEvent("StarScreen: ["+Recollectable.instance.sheriffStar+"]");


      // Plain assignment, so calling Reset again replaces the handler rather than adding a second
      // one.
      btnStopWheel.onTapAction = StopWheel;

        wheel.ResetWheel();
        ResetRewards();
        //si desbloqueo el achivement
        if (Recollectable.instance.sheriffStar >= 2)
        {
            GameController.instance.UnlockAchievement("HONEST_SHERIFF_ACHIEVEMENT_ID");
        }
    }

    private void StopWheel()
    {
        // Unsubscribing first keeps a second tap from spending another star; SetUserCoins
        // subscribes again if a respin is offered.
        UnSuscribe();
        Recollectable.instance.UseSherrifStar();
				string starsCount = Recollectable.instance.sheriffStar.ToString();
				userStarsS.text = starsCount;
        userStars.text = starsCount;
        userStars.Commit();
				userStarsS.Commit();
        wheel.StopWheel();
    }

    public void GetReward(Reward reward)
    {
        // Flags are checked in order, so isSpecial wins over isSemiSpecial, and a special reward
        // with no product pays coins.
        if (reward.isSpecial)
        {
            if (reward.specialRewardProd == null)
            {
								GameController.instance.LogEvent("SpecialReward: Coins["+reward.coinReward+"]");
                CoinPopUp(reward.coinReward);
            }
            else
            {
								GameController.instance.LogEvent("SpecialReward: "+reward.specialRewardProd.name+"");
                SetSpecialPrize(reward.specialRewardProd);
            }
        }
        else if (reward.isSemiSpecial)
        {
            if (reward.reward != string.Empty)
            {
                GameController.instance.LogEvent("Reward: "+reward.reward);
                // Any non-empty reward string other than tnt gives dynamite.
                if (reward.reward == "tnt")
                    ScreenManager.instance.OpenGiftPopUp("tnt", UseTnt,false,true);
                else
                    ScreenManager.instance.OpenGiftPopUp("dinamite", UseDynamite,true,false);
            }
            else
            {
                    GameController.instance.LogEvent("Reward: Coins["+reward.coinReward+"]");
                    CoinPopUp(reward.coinReward);
            }
        }
        else
        {
            GameController.instance.LogEvent("Reward: Coins["+reward.coinReward+"]");
            CoinPopUp(reward.coinReward);
        }
    }

    private void ResetRewards()
    {
        foreach (Reward reward in rewards)
        {
            reward.Reset();
        }
    }

    #region Interaction Methods
    private void Suscribe()
    {
        EasyTouch.On_SimpleTap += HandleOn_SimpleTapStar;
    }

    private void UnSuscribe()
    {
        EasyTouch.On_SimpleTap -= HandleOn_SimpleTapStar;
    }

    private void HandleOn_SimpleTapStar(Gesture gesture)
    {
        // Taps on empty space, or on objects without a Button, do nothing.
        if (gesture.pickObject == null)
        {
            return;
        }
        _btn = gesture.pickObject.GetComponent<Button>();

        if (_btn != null)
        {
            _btn.OnTap();
        }
    }
    #endregion

    #region Rewards
    private void SetSpecialPrize(Product product)
    {
        // The product is granted before the popup opens, and the popup is given SetUserCoins as
        // its callback.
        GameController.instance.userInfo.BuyItem(product, true);
        ScreenManager.instance.OpenGiftPopUp("special", SetUserCoins, product.id, false);
    }

    private void CoinPopUp(int coins)
    {
        GameController.instance.userInfo.SetCoins(coins);
        ScreenManager.instance.OpenGiftPopUp("coins", SetUserCoins, coins + "");
    }

    private void SetUserCoins()
    {
        // Example: with one star, StopWheel leaves zero, so this hides the screen and opens the
        // summary; with three stars, two remain and the wheel resets for another spin.
        if (Recollectable.instance.sheriffStar <= 0)
        {
            gameObject.SetActive(false);
            ScreenManager.instance.GoToSummaryScreen(_iD.isPictureTaken, _iD.coins, _iD.meters, _iD.deadMeters, gameObject);
        }
        else
        {
            ResetRewards(); 
            wheel.ResetWheel();
            Suscribe();
        }
    }

    private void UseDynamite()
    {
			GameController.instance.Hidebanner(true);
        // This path never reaches SetUserCoins, so taps stay unsubscribed while gameplay resumes.
        UnSuscribe();
        ScreenManager.instance.ReturnToGameplay(gameObject, iG);
        GameController.instance.SetDynamite();
    }

    private void UseTnt()
    {
			GameController.instance.Hidebanner(true);
        UnSuscribe();
        ScreenManager.instance.ReturnToGameplay(gameObject, iG);
        GameController.instance.SetTnt();
    }
    #endregion
    public void AnimationFinished()
    {
        ScreenManager.instance.gameplayCamera.enabled = false;
    }
}
