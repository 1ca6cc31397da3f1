/*
 * Runs a cascading slot level. After a winning spin, Comb turns each winning card into a new
 * random symbol, sometimes a wild, drops the cards into the gaps and re-checks the result, looping
 * through StartCombo until a check finds no win. Each winning check doubles bonusBet, which scales
 * the next check's normal win credits, and each cascade shrinks the wild chance. CombEnd resets
 * both values.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Linq;
using System.Collections.Generic;

public class SlotLevel3 : BaseLevel {

	public static SlotLevel3 InstanceLevel3;

	public GameObject bonusBetAnm;
	public Text bonusBetText;
	/// <summary>
	/// Multiplier on normal win credits; it runs 1, 2, 4, 8 over consecutive winning checks.
	/// </summary>
	public float bonusBet = 1;

	public float combDefWildProbty = 0.1f;
	/// <summary>
	/// Wild chance for the current cascade chain; it starts from combDefWildProbty and shrinks with
	/// each cascade.
	/// </summary>
	public float combCurWildProbty = 0.1f;

	public AudioClip combSound;

	void Awake () {
		base.Awake ();
		InstanceLevel3 = this;
	}

	// Use this for initialization
	new void Start () {
		base.Start ();
		Cards.instance.allCards.ForEach(card => {
			// Comb later fetches this Card03 component from every card with GetComponent.
			card.gameObject.AddComponent<Card03>();
		});
	}
	public override void StartCombo(){
		if(aSpinResult.isWin){
			Invoke("Comb", 1.0f);
		}else{
			CombEnd();
		}
	}
	public void Comb(){
		foreach(ACard card in Cards.instance.allCardsInGame){
			if(card.IsWin){
				card.cardType = CardData.GetNormalTypeRandom();
				if(combCurWildProbty.ToProbty()){
					card.cardType = CardType.Wild;
				}
				// Moves the winning card to the position of row 0 on its reel so it can fall from
				// the top.
				card.transform.position = Cards.instance.cards[card.myGroupInt, 0].transform.position;
			}
		}
		// Example: 0.1, then 0.075, then 0.05625 on the next cascades.
		combCurWildProbty *= 0.75f;
		ACard[,] cards = Cards.instance.cards;
		Cards.instance.allCardsInGame.ForEach(card => {
			int group = card.myGroupInt;

			// Passes the win flags of rows 1 to 3 on the card's reel, which Card03 uses to work
			// out the fall.
			card.GetComponent<Card03>().SetCardFall(new bool[]{cards[group, 1].IsWin, cards[group, 2].IsWin, cards[group, 3].IsWin});
		});
		Cards.instance.allCardsInGame.ForEach(card => {
			card.IsWin = false;
			card.GetComponent<Card03>().SetNewCard();
			card.GetComponent<Card03>().CardFall();
			card.CardShowType();
			card.IsWin = false;
		});
		Cards.instance.GetCards();
		Invoke("CountACombWinCredits", 1.0f);
		Cards.instance.cardsMask.gameObject.SetActive(false);
		StartCoroutine(AnmPlayEnd());
	}
	IEnumerator AnmPlayEnd(){
		yield return new WaitForSeconds(1.0f);
		SpinAnmPlayEnd();
	}
	void CountACombWinCredits(){
		aSpinResult.CountWinCredits();
		aSpinResult.normalWinCredits *= bonusBet;
	}
	public void CombEnd(){
		bonusBet = 1;
		combCurWildProbty = combDefWildProbty;
		ComboEnd();
		bonusBetAnm.SetActive(false);
	}
	public override void CheckASpinResult(){
		SendMess (LevelSteps.CheckSpinResult);
		aSpinResult = new SpinResult();
		aSpinResult.CheckResult ();
		CountACombWinCredits ();
		aRoundReuslt.SetRoundData(aSpinResult);

		GetWinCredits();
		// The multiplier shown here is the one CountACombWinCredits just applied, before the
		// update below.
		if(bonusBet > 1){
			bonusBetAnm.SetActive(false);
			bonusBetAnm.SetActive(true);
			bonusBetText.text = "X" + bonusBet.ToString("n0");
		}

		// A win doubles the multiplier for the next check (2 becomes 4); no win resets it to 1.
		if(aSpinResult.normalWinCredits > 0){
			bonusBet *= 2;
		}else{
			bonusBet = 1;
		}
	}
	public override void AddWinProbty ()
	{
		base.AddWinProbty ();
		combDefWildProbty += 0.03f;
		combDefWildProbty = Mathf.Min (0.4f, combDefWildProbty);
	}
	public override void SubWinProbty(){
		combDefWildProbty -= 0.03f;
		// Floor of 0.17 above 50000 coins and 0.22 otherwise, so 0.2 minus 0.03 ends at 0.17 or at
		// 0.22.
		if(GameData.Instance.totalCoins.data > 50000){
			combDefWildProbty = Mathf.Max(0.17f, combDefWildProbty);
		}else{
			combDefWildProbty = Mathf.Max(0.22f, combDefWildProbty);
		}
		base.SubWinProbty ();
	}
}
