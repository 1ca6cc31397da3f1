/*
 * Runs a tug-of-war between two teams on scores from 0 to 6, starting at 3-3. Each spin may place
 * up to two champion cards, one for each team, on random in-game cards. After the reels stop, each
 * champion found moves a point to its team, adds a bet multiple to that team's coins, flies coins
 * to the team's zone and turns Wild. If neither score reaches 6, the result check waits 6 s for
 * the effects. A score of 6 instead records the winning team and its coins. ReSetGame restores the
 * starting state.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class SlotLevel18 : BaseLevel
{
    public SlotLevel18UI champUI;

    public int team1Point=3;
    public int team2Point=3;

    public float team1Coins;
    public float team2Coins;

    public int winTeam;
    public float winCoins;

    public float champCardProbty = 0.1f;
    public float minChampCardProbty = 0.05f;
    public float maxChampCardProbty = 0.2f;

    bool hasChampCard;

    List<ACard> allCardsInGame;

    void Start()
    {
        base.Start();
    }

    void Update()
    {
        
    }

    public override void SetASpinResult()
    {
        base.SetASpinResult();

        // Works on a copy so the first chosen card can be removed, which keeps the two champion
        // types off the same card.
        allCardsInGame = new List<ACard>(Cards.instance.allCardsInGame);

        if (champCardProbty.ToProbty())
        {
            var card = allCardsInGame.GetRandom();
            card.cardType = CardType.LevelSpecailGame;
            allCardsInGame.Remove(card);
        }
        if (champCardProbty.ToProbty())
        {
            allCardsInGame.GetRandom().cardType = CardType.LevelSpecailGame2;
        }
    }

    public override void SpinAnmPlayEnd()
    {
        SendMess(LevelSteps.SpinAnmPlayEnd);
        
        CheckChampionWin();
    }


    public void CheckChampionWin()
    {

        foreach(var obj in Cards.instance.allCardsInGame)
        {
            if(obj.cardType == CardType.LevelSpecailGame)
            {
                hasChampCard = true;

                float value = 0;

                // The trailing team earns more: below 3 points a champion is worth 6 × the current
                // bet, otherwise 3 ×. Example: bet 10 with team 1 on 2 points pays 60 and moves
                // the score from 2-4 to 3-3.
                if (team1Point < 3)
                {
                    value = GameData.Instance.GetCurBet() * 6;
                }
                else
                {
                    value = GameData.Instance.GetCurBet() * 3;
                }

                team1Coins += value;

                team1Point += 1;
                team2Point -= 1;

                // Clamping keeps each score within 0 to 6.
                team1Point = Mathf.Clamp(team1Point, 0, 6);
                team2Point = Mathf.Clamp(team2Point, 0, 6);

                // Once scored, the card turns Wild, so it no longer matches a champion type.
                obj.cardType = CardType.Wild;
                obj.NormalWinAnm();
                AnmCoin.ShowAnm(value, obj.transform, champUI.blueEndZone);
            }

            if (obj.cardType == CardType.LevelSpecailGame2)
            {
                hasChampCard = true;

                float value = 0;

                if (team2Point < 3)
                {
                    value = GameData.Instance.GetCurBet() * 6;
                }
                else
                {
                    value = GameData.Instance.GetCurBet() * 3;
                }

                team2Coins += value;

                team1Point -= 1;
                team2Point += 1;

                team1Point = Mathf.Clamp(team1Point, 0, 6);
                team2Point = Mathf.Clamp(team2Point, 0, 6);

                obj.cardType = CardType.Wild;
                obj.NormalWinAnm();
                AnmCoin.ShowAnm(value, obj.transform, champUI.greenEndZone);
            }
        }

        // The flag is cleared here, so the next spin starts without it.
        if (hasChampCard)
        {
            hasChampCard = false;
            champUI.ChangePoint();

            if (team1Point == 6)
            {
                winTeam = 1;
                winCoins = team1Coins;
            }
            else if (team2Point == 6)
            {
                winTeam = 2;
                winCoins = team2Coins;
            }
            else
            {
                Invoke("CheckASpinResult", 6);
            }
        }
        else
        {
            CheckASpinResult();
        }


    }

    public override void CheckASpinResult()
    {
        base.CheckASpinResult();
    }

    /// <summary>
    /// Restores the 3-3 scores and clears both teams' coins and the winner.
    /// </summary>
    public void ReSetGame()
    {
        team1Coins = 0;
        team2Coins = 0;

        team1Point = 3;
        team2Point = 3;

        winCoins = 0;
        winTeam = 0;
    }

    public override void AddWinProbty()
    {
        base.AddWinProbty();

        // Example: 0.1 becomes 0.115. The chance stays within 0.05 to 0.2 by default.
        champCardProbty += 0.015f;
        champCardProbty = Mathf.Clamp(champCardProbty, minChampCardProbty, maxChampCardProbty);
    }

    public override void SubWinProbty()
    {
        base.SubWinProbty();

        champCardProbty -= 0.015f;
        champCardProbty = Mathf.Clamp(champCardProbty, minChampCardProbty, maxChampCardProbty);
    }
}
