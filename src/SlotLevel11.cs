/*
 * Runs a slot level that, after a spin, can hand the outcome to a six-segment turntable instead of
 * scoring it at once. CheckASpinResult always picks the turntable during free spins, and otherwise
 * with chance turnTableProbty. StartTurnTable draws a weighted segment and shows the wheel, and
 * its callback GetTurnResult applies that segment's bonus before the base result check runs.
 * Bonuses set winBet or freeSpinTimes, which GetWinCredits uses and then resets.
 */
using UnityEngine;

public class SlotLevel11 : BaseLevel {
	public static SlotLevel11 instance;
	public const string turnTableEndMessage = "SlotLevel11_TurnTableEnd";
	public UnityEngine.Events.UnityAction SpeAction;
	private int winKey;
	private int freeSpinTimes;
	/// <summary>
	/// Multiplier on normal win credits: 2 after the WinBet segment, and back to 1 after each
	/// payout.
	/// </summary>
	private float winBet = 1.0f;
	public float turnTableProbty = 0.1f;
	/// <summary>
	/// Relative weights for segments 1 to 6, where index i gives winKey i+1. The first tuning call
	/// pulls them into their clamp ranges: index 3 goes from 100 to 97, then is clamped up to 200.
	/// </summary>
	public float[] turnTableItemProbty = new float[] {100,100,100,100,100,100};      
	void Awake() {
		base.Awake();
		instance = this;
	}
	void Start () {
		base.Start();
	}
	void Update () {
	}
	public override void CheckASpinResult() {
		if(isFreeSpining) {
			StartTurnTable();
		}
		else {
			if(Extends.ToProbty(turnTableProbty)) {
				StartTurnTable();
			}
			else {
				base.CheckASpinResult();
			}
		}
	}
	public override void GetWinCredits() {
		aSpinWinCredits = aSpinResult.normalWinCredits*winBet;

		aRoundWinCredits += aSpinWinCredits;
		GameData.Instance.WinCoins (aSpinWinCredits);

		// During free spins the granted spins stack; otherwise they replace the pending count.
		if(freeSpinTimes>0) {
			if(isFreeSpining) {
				aRoundReuslt.nextFreeSpinTimes += freeSpinTimes;
			} else {
				aRoundReuslt.nextFreeSpinTimes = freeSpinTimes;
			}
		}
		// Resetting here limits a turntable bonus to the spin it was won on.
		winBet = 1;
		freeSpinTimes = 0;
		PlaySpinWinAnm();
		Messenger.Broadcast(aSpinWinCreditsMessage);
	}
	public override void PlaySpinWinAnm() {
		base.PlaySpinWinAnm ();
	}
	public override void AddWinProbty() {
		base.AddWinProbty();

		// Keeps the turntable chance between 0.05 and 0.25; the default 0.1 becomes 0.11 after one
		// call.
		turnTableProbty = Mathf.Clamp(turnTableProbty + 0.01f,0.05f,0.25f);
		turnTableItemProbty[0] = Mathf.Clamp(turnTableItemProbty[0] + 5, 25 ,100);
		turnTableItemProbty[1] = Mathf.Clamp(turnTableItemProbty[1] + 3, 50 ,150);
		turnTableItemProbty[2] = Mathf.Clamp(turnTableItemProbty[2] + 1, 100 ,200);
		turnTableItemProbty[3] = Mathf.Clamp(turnTableItemProbty[3] - 3, 200 ,400);
		turnTableItemProbty[4] = Mathf.Clamp(turnTableItemProbty[4] - 5, 200 ,400);
		turnTableItemProbty[5] = Mathf.Clamp(turnTableItemProbty[5] - 10, 200 ,400);
	}
	public override void SubWinProbty() {
		base.SubWinProbty();

		turnTableProbty = Mathf.Clamp(turnTableProbty - 0.01f,0.05f,0.25f);
		turnTableItemProbty[0] = Mathf.Clamp(turnTableItemProbty[0] - 5, 25 ,100);
		turnTableItemProbty[1] = Mathf.Clamp(turnTableItemProbty[1] - 3, 50 ,150);
		turnTableItemProbty[2] = Mathf.Clamp(turnTableItemProbty[2] - 1, 100 ,200);
		turnTableItemProbty[3] = Mathf.Clamp(turnTableItemProbty[3] + 3, 200 ,400);
		turnTableItemProbty[4] = Mathf.Clamp(turnTableItemProbty[4] + 5, 200 ,400);
		turnTableItemProbty[5] = Mathf.Clamp(turnTableItemProbty[5] + 10, 200 ,400);
	}
	public void StartTurnTable() {
		// The +1 turns the array index into the 1-based key that GetTurnResult checks.
		winKey = MyRandom.GetRandomKey(turnTableItemProbty) + 1;

		SixTurnTableView.Show(winKey,()=> {
			GetTurnResult();
		});
	}
	public void GetTurnResult() {
		if(winKey == 1) {
			SetWild();
		}
		else if(winKey == 2) {
			AddFreeSpin();
		}
		else if (winKey == 3) {
			SetCardTyep();
		}
		else if (winKey == 4) {
			ChooseBoxBonus();
		}
		else if (winKey == 5) {
			WinBet();
		}
		else if (winKey == 6) {
			GetBonusCredits();
		}
		else {
			base.CheckASpinResult();
		}
	}
	private void SetWild () {
		// Three distinct random cards become wild before the spin is scored.
		foreach (var card in Cards.instance.allCardsInGame.GetRandomNotRepeat(3)) {
			card.cardType = CardType.Wild;
		}
		Cards.ShowCardType(0);
		base.CheckASpinResult();
	}
	/// <summary>
	/// 增加免费次数
	/// </summary>
	private void AddFreeSpin () {
		// Counted in the round total now, but only granted in GetWinCredits.
		freeSpinTimes = 3;
		aRoundReuslt.totalFreeSpins += freeSpinTimes;
		base.CheckASpinResult();
	}
	/// <summary>
	/// 牌型决定游戏结果
	/// </summary>
	private  void SetCardTyep () {
		CardType type = CardData.GetNormalTypeRandom();
		// Gives position 2 of every group, from 1 to maxGroupInt, the same type.
		for (int i = 1; i <= Cards.instance.maxGroupInt; i++) {
			Cards.instance.cards[i, 2].cardType = type;
		}
		Cards.ShowCardType(0);
		base.CheckASpinResult();
	}
	/// <summary>
	/// 盒子
	/// </summary>
	private void ChooseBoxBonus () {
		QuickBonus_BaoXiang.Show(GameData.Instance.GetCurBet(), 3, () => base.CheckASpinResult());
	}
	/// <summary>
	/// 金币
	/// </summary>
	private void GetBonusCredits () {
		// Paid straight to the round, outside aSpinWinCredits; a bet of 10 pays 50.
		float credits = GameData.Instance.GetCurBet() * 5;
		aRoundWinCredits += credits;
		GameData.Instance.WinCoins(credits);
		base.CheckASpinResult();
	}
	/// <summary>
	/// 赢取钱
	/// </summary>
	private void WinBet () {
		winBet = 2;
		base.CheckASpinResult();
	}
}
