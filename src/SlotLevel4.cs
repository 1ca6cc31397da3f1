/*
 * Runs a level whose middle reels can turn into sticky full-reel wilds during free spins.
 * SlotLevel4 wraps each reel column in a SlotGroup4. In a free spin the random result is stripped
 * of wilds; reels 2 to 4 that are already set are filled with wilds, and the others roll
 * freeSpinWildProbty for a single wild. On the check, reels that have just turned wild are filled
 * and animated before the win check runs. A normal spin clears every reel's wild state and uses
 * normalWildNum as the wild chance.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SlotGroup4{
	public bool isSeted;//是否已被设置
	public bool isFristSet;//是否刚设置
	public List<ACard> cardList = new List<ACard>();

	public int groupIndex;
	/// <summary>
	/// Index into SlotLevel4.wildGroups, set to the reel index minus 2, so reels 2, 3 and 4 map to
	/// 0, 1 and 2.
	/// </summary>
	public int bigWildIndex;
	public GameObject groupAnm;
	/// <summary>
	/// Fills the whole reel with one type and marks it as set but no longer new, so later spins
	/// keep it without replaying the animation.
	/// </summary>
	public void SetGroupType(CardType type){
		cardList.ForEach (card => {
			card.cardType = type;
		});
		isSeted = true;
		isFristSet = false;
	}
	public void SetWild(float probty){
		foreach (ACard card in cardList) {
			// Each visible card rolls in turn. The first hit makes one card wild, flags the reel,
			// and stops.
			if(card.myRowInt > 0 & probty.ToProbty()){
				card.cardType = CardType.Wild;
				isSeted = true;
				isFristSet = true;
				break;
			}
		}
	}
	/// <summary>
	/// Only the first GameObject passed in is kept, and later calls reuse it. The destroyed effect
	/// fades from 1 to 0 over one second, and then the reel's cards go transparent so only the big
	/// wild art shows.
	/// </summary>
	public void PlayAnm(GameObject go){

		if(groupAnm == null){
			groupAnm = go;
		}
		groupAnm.SetActive (false);
		groupAnm.SetActive (true);
		_2dxFX_DestroyedFX fx = groupAnm.GetComponent<_2dxFX_DestroyedFX> ();
		fx.Destroyed = 1.0f;
		DOTween.To (() => fx.Destroyed, x => fx.Destroyed = x, 0.0f, 1.0f).OnComplete (() => {
			cardList.ForEach (card => {
				card.cardSpiRender.color = new Color (0, 0, 0, 0);
			});
		});
	}
	/// <summary>
	/// Reverses PlayAnm: it clears the set flag, fades the effect back to 1, hides it, and restores
	/// the card colours. If no animation has been assigned yet, only the flag is cleared.
	/// </summary>
	public void DesAnm(){
		isSeted = false;
		if (groupAnm != null) {
			_2dxFX_DestroyedFX fx = groupAnm.GetComponent<_2dxFX_DestroyedFX> ();
			fx.Destroyed = 0.0f;
			DOTween.To (() => fx.Destroyed, x => fx.Destroyed = x, 1.0f, 1.0f).OnComplete (() => {
				groupAnm.SetActive (false);
			});
			cardList.ForEach (card => {
				card.cardSpiRender.color = Color.white;
			});
		}
	}
}

public class SlotLevel4 : BaseLevel {
	public int normalWildNum = 0;
	public float freeSpinWildProbty = 0.0f;
	public GameObject[] wildGroups;

	public List<SlotGroup4> cardGroups = new List<SlotGroup4>();
	// Use this for initialization
	new void Start () {
		base.Start ();
		Init();
	}
	public void Init(){
		cardGroups.Clear ();
		// Both bounds are inclusive, giving maxGroupInt + 1 reels of maxRowInt + 1 cards each.
		for(int i = 0; i <= Cards.instance.maxGroupInt; i++){
			cardGroups.Add(new SlotGroup4());
			for(int j = 0; j <= Cards.instance.maxRowInt; j++){
				cardGroups[i].cardList.Add(Cards.instance.cards[i, j]);
			}
			cardGroups[i].groupIndex = i;
			cardGroups[i].bigWildIndex = i-2;
		}
	}
	public override void SetASpinResult () {
		// A value above -1 marks a free spin.
		if (aRoundReuslt.nextFreeSpinTimes > -1) {
			SendMess (LevelSteps.SetSpinResult);
			aSpinResult.SetAllChooseType ();
			aSpinResult.SetResult ();
			// Wilds from the random result are replaced, so in a free spin the only wilds come
			// from the loop below.
			foreach (ACard card in Cards.instance.allCards) {
				if (card.cardType == CardType.Wild) {
					card.cardType = CardData.GetNormalTypeRandom ();
				}
			}
			// Only reels 2 to 4 can hold big wilds, which keeps bigWildIndex from going negative
			// in CheckASpinResult.
			for(int n = 2; n <= 4; n++){
				if(cardGroups[n].isSeted){
					cardGroups[n].SetGroupType(CardType.Wild);
				}else{
					cardGroups[n].SetWild(freeSpinWildProbty);
				}
			}
			StartPlaySpinAnm();
		} else {
			DesAllGroupWild();
			// A normal spin drops all sticky wilds and sets the regular wild chance.
			CardData.instance.cardProbs[CardType.Wild].curSpinProbty = normalWildNum;
			SendMess(LevelSteps.SetSpinResult);
			aSpinResult.SetAllChooseType();
			aSpinResult.SetResult();
			StartPlaySpinAnm();
		}
	}
	public override void CheckASpinResult () {
		if (aRoundReuslt.nextFreeSpinTimes > -1) {
			bool isPlayWildAnm = false;
			cardGroups.ForEach (group => {
				if(group.isFristSet){
					group.SetGroupType(CardType.Wild);
					group.PlayAnm(wildGroups[group.bigWildIndex]);
					isPlayWildAnm = true;
				}
			});
			// Waits one second for the wild animation before the result is checked.
			if(isPlayWildAnm){
				Invoke ("UniCheckSpinResult", 1.0f);
			}else{
				Invoke ("UniCheckSpinResult", 0.01f);
			}

		} else {
			Invoke ("UniCheckSpinResult", 0.01f);
		}
	}

	public override void FristFreeSpin(){
		base.FristFreeSpin ();
	}
	#region 胜利计数器
	public override void AddWinProbty ()
	{
		base.AddWinProbty ();
		// Example: 0.05 becomes 0.055, with a cap of 0.1; the default of 0 stays at 0.
		freeSpinWildProbty = freeSpinWildProbty * 1.1f;
		freeSpinWildProbty = Mathf.Min (0.1f, freeSpinWildProbty);
	}
	public override void SubWinProbty(){
		base.SubWinProbty ();
		// Example: 0.05 becomes 0.04, with a floor of 0.02.
		freeSpinWildProbty = freeSpinWildProbty * 0.8f;
		freeSpinWildProbty = Mathf.Max (0.02f, freeSpinWildProbty);
	}
	#endregion
	void DesAllGroupWild(){
		foreach(SlotGroup4 group in cardGroups){
			group.DesAnm();
		}
	}
	void UniCheckSpinResult(){
		SendMess (LevelSteps.CheckSpinResult);
		aSpinResult = new SpinResult ();
		aSpinResult.CheckResult ();
		aSpinResult.CountWinCredits ();
		aRoundReuslt.SetRoundData (aSpinResult);
		GetWinCredits ();
	}

}
