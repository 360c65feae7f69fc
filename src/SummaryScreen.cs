using UnityEngine;

/// <summary>
/// End of the round: the run's coins and meters, the coins credited, the high score, the picture
/// when one was taken and the interstitial requested at the ride's start.
/// </summary>
public class SummaryScreen : MonoBehaviour {

	public tk2dTextMesh txtCoins;
	public tk2dTextMesh txtCoinsS;
	public tk2dTextMesh txtTotalMeters;
	public tk2dTextMesh txtTotalMetersS;
	public tk2dTextMesh txtDeadMeters;
	public tk2dTextMesh txtDeadMetersS;
	public tk2dTextMesh txtHighScore;
	public tk2dTextMesh txtHighScoreS;
	public GameObject newRecord;
	public GameObject picture;
	public Button btnRideAgain;
	public Button btnShare;
	public GameObject shareAnim;
	public bool postingImage;

	public tk2dTextMesh[] screenTexts;

	Button _btn;

	public void FillScreen(SummaryData data){
		Language.instance.GetText(screenTexts);
		GameController gController = GameController.instance;
		gController.LogEvent("Summary: [" + data.coins + "]");

		// meters already holds the whole run, alive and after death.
		int meters = data.meters;
		SetText(txtCoins, txtCoinsS, data.coins.ToString());
		SetText(txtTotalMeters, txtTotalMetersS, meters.ToString());
		SetText(txtDeadMeters, txtDeadMetersS, data.deadMeters.ToString());
		gController.AddCoinsToUser(data.coins);

		newRecord.SetActive(meters > gController.userInfo.HighScore);
		if(meters > gController.userInfo.HighScore)
			gController.userInfo.HighScore = meters;
		SetText(txtHighScore, txtHighScoreS, gController.userInfo.HighScore.ToString());

		btnRideAgain.onTapAction = RideAgain;
		btnShare.onTapAction = Share;
		EasyTouch.On_SimpleTap += OnTap;

		gController.Hidebanner(false);
		gController.ShowInterstitial();

		// The picture is read last: a capture not written yet leaves the screen working.
		picture.SetActive(data.isPictureTaken);
		if(data.isPictureTaken)
			picture.renderer.material.mainTexture = gController.DisplayPic();
	}

	void SetText(tk2dTextMesh text, tk2dTextMesh shadow, string value){
		text.text = shadow.text = value;
		text.Commit();
		shadow.Commit();
	}

	void OnTap(Gesture gesture){
		if(gesture.pickObject == null) return;
		_btn = gesture.pickObject.GetComponent<Button>();
		if(_btn != null) _btn.OnTap();
	}

	void RideAgain(){
		EasyTouch.On_SimpleTap -= OnTap;
		GameController.instance.ResetGame();
		ScreenManager.instance.GoHome(gameObject);
	}

	void Share(){
		postingImage = true;
		shareAnim.animation.Play();
	}

	public void TakePic(){
		postingImage = false;
		GameController.instance.screenShot.TakeScreenShot();
	}
}
