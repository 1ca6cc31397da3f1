/*
 * Inspector-set data for one symbol type, read through CardData.instance.cardProbs by type: ACard
 * uses cardSprite and hasWinAnm, and Cards skips the normal win animation for isSpecail types
 * other than Wild.
 */
using System.Collections.Generic;
using UnityEngine;

public class ACardProb : MonoBehaviour
{
    public CardType cardType;
    public bool isSpecail;
    public string CardName = string.Empty;
    public string CardInfo = string.Empty;
    public int minWinNum = 3;
    public float normalSpinProbty = 1f;
    public float freeSpinProbty = 1f;
    public float curSpinProbty = 1f;
    public List<CardGroup> disAppearGroups = new List<CardGroup>();
    public List<ATag> tags = new List<ATag>();
    public Sprite cardSprite;
    public int minNumInPool = 3;
    public int maxNumInPool = 12;
    public int cardNumInPool = 20;
    public bool hasWinAnm = true;
    public float[] cardValues;

}
