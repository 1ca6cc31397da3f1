/*
 * Fills one paytable entry from its cardProb by copying the sprite and then writing text that
 * depends on the card. Free-spin cards list spin counts per match size. Wild, bonus and jackpot
 * cards get fixed descriptions, and any other special type hides the entry. Ordinary cards list
 * bet multipliers. Init reads cardProb, so it must be assigned first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class APayTableItem : MonoBehaviour {
    public ACardProb cardProb;

    public SpriteRenderer cardSpiRenderer;
    public Text itemText;
    void Start()
    {
    }

    void Update()
    {
     
    }

    public void Init()
    {
        cardSpiRenderer.sprite = cardProb.cardSprite;
        if (cardProb.isSpecail)
        {
            if (cardProb.cardType == CardType.FreeSpin)
            {
                itemText.text = "\n";
                // Index i is the match count and index 0 is never read. Zero values are skipped,
                // so only paying counts get a line.
                for (int i = 1; i < cardProb.cardValues.Length; i++)
                {
                    if (cardProb.cardValues[i] > 0)
                    {
                        itemText.text += i.ToString() + "X = " + cardProb.cardValues[i].ToString("n0") + " FREE SPINS" + "\n";
                    }
                }
                itemText.text.Remove(0);
            }
            else if (cardProb.cardType == CardType.Wild)
            {
                itemText.text = "Substitutes for all symbols except for BONUS,FREESPIN and JACKPOT";

            }
            else if (cardProb.cardType == CardType.Bonus)
            {
                itemText.text = "Macth 3 or more Bonus symbols for BonusGame!";
            }
            else if (cardProb.cardType == CardType.Jackpot)
            {
                itemText.text = "Macth 3 or more Jackpot symbols for Jackpot!";
            }
            else
            {

                gameObject.SetActive(false);
            }
            
        }
        else
        {
            itemText.text = "\n";
            // For example, cardValues {0,0,0,5,20} gives a leading blank line, then "3X = 5.00
            // BET" and "4X = 20.00 BET".
            for (int i = 1; i < cardProb.cardValues.Length; i++)
            {
                if (cardProb.cardValues[i] > 0)
                {
                    itemText.text += i.ToString() + "X = " + cardProb.cardValues[i].ToString("n2") + " BET" + "\n";
                }
            }
        }
    }
}
