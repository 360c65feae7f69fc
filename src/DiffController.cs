/*
 * On each physics step of a running game, sets the horse's speed from the distance in
 * InGameMetrics, choosing one of four difficulty tiers, or a fixed speed during the power-up.
 * SetCharacter must supply the HorseAuto before play begins, and Awake publishes the instance that
 * this call goes through.
 */
using UnityEngine;

public class DiffController : MonoBehaviour {

	public static DiffController instance;

	public int maxEasyDistance;
	public int maxNormalDistance;
	public int maxHardDistance;


	public int velEasyMode;
	public int velNormalMode;
	public int velHardMode;
	public int velExtremeMode;
	public int velPowerUpSpeed;

	public Difficulty diff;
	public HorseAuto hAuto;

	void Awake(){
		instance = this;
	}

	public void SetCharacter(Character charS)
	{
		hAuto = charS.horseAuto;
	}

	void FixedUpdate () {

		if(!GameController.instance.isGameStarted)
			return;

		if (GameController.instance.pause) {
				// Pausing zeroes the speed on every step, and the next unpaused step restores it
				// from the tiers.
				hAuto.speed = 0;
			return;
		}
		if (CharacterReference.characterReference.isDead)
			return;

		if (!CharacterReference.characterReference.isSpedPu) {
			// Each lower bound is inclusive. With bounds of 100/300/600, a distance of 150 gives
			// NORMAL, and exactly 100 gives NORMAL too.
			if (InGameMetrics.instance.GetDistance () < maxEasyDistance) {
				hAuto.speed = velEasyMode;
				diff = Difficulty.EASY;
			} else if (InGameMetrics.instance.GetDistance () >= maxEasyDistance && InGameMetrics.instance.GetDistance () < maxNormalDistance) {
				hAuto.speed = velNormalMode;
				diff = Difficulty.NORMAL;
			} else if (InGameMetrics.instance.GetDistance () >= maxNormalDistance && InGameMetrics.instance.GetDistance () < maxHardDistance) {
				hAuto.speed = velHardMode;
				diff = Difficulty.HARD;
			} else {
				hAuto.speed = velExtremeMode;
				diff = Difficulty.EXTREME;
			}
		} else {
			// The power-up speed leaves diff at the last tier that was chosen.
			hAuto.speed = velPowerUpSpeed;
		}
	}

	public enum Difficulty{
		EASY,
		NORMAL,
		HARD,
		EXTREME,
	}
}
