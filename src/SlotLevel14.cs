/*
 * A slot level whose combo works in two passes of StartCombo. The first pass clears win animations
 * and, one second later, changes cards that are in the game. Either all cards in groups 2 to 5
 * become Wild, or each non-special card may be rerolled. The second pass ends the combo and the
 * spin. Win-probability adjustments tune the Wild chances.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SlotLevel14 : BaseLevel {
    public static SlotLevel14 instance;
    public List<Card14> allCard14 = new List<Card14>();
    /// <summary>
    /// Alternates on each StartCombo call: false runs the attack, true ends the round through
    /// OnCombEnd.
    /// </summary>
    bool isCombed;
    public float beAttackprobty = 0.5f;
    public float wildProbty=0.1f;
    public float allWildProbty=0.1f;
    public GameObject cardBeAttackAnm;
    // Use this for initialization
    
    void Awake () {
        base.Awake();
        instance = this;
    }

    void Start()
    {
        base.Start();
        Init();
    }
    void Init()
    {
        // Cleared before refilling so a repeated Init does not leave stale list entries.
        allCard14.Clear();
        foreach (var v in Cards.instance.allCards)
        {
            allCard14.Add(v.gameObject.AddComponent<Card14>());
        }
    }

    public override void StartCombo()
    {
        if(isCombed)
        {
            OnCombEnd();
            return;
        }
        isCombed = true;

     
        Cards.ClearWinAnm();
        Invoke("Comb", 1f);
    }
    void Comb()
    {
        // Fires 1.2 seconds after Comb starts, which is 2.2 seconds after StartCombo.
        Invoke("OnSpinAnmPalyEnd", 1.2f);
        if (Extends.ToProbty(allWildProbty))
        {
            Sound.instances.PlayEffect("Sound_accelerate", 1f);
            foreach (var v in allCard14)
            {
                if (!v.card.isInGame)
                    continue;
                if (v.card.myGroupInt > 1&&v.card.myGroupInt<6)
                {
                    v.card.cardType = CardType.Wild;
                    v.PlayBeAttackAnm();
                }
            }
        }
        else
        {
            //随机攻击
            Sound.instances.PlayEffect("Sound_accelerate", 1f);
            foreach (var v in allCard14)
            {
                if (!v.card.isInGame)
                    continue;
                // Special card types are skipped and keep their type.
                if (CardData.instance.cardProbs[v.card.cardType].isSpecail)
                    continue;
                if (Extends.ToProbty(beAttackprobty))
                {
                    v.card.cardType = CardData.GetNormalTypeRandom();
                    // The Wild roll happens only for cards already hit, and it replaces the normal
                    // type just picked.
                    if(Extends.ToProbty(wildProbty))
                        v.card.cardType = CardType.Wild;
                    v.PlayBeAttackAnm();
                }
                   
            }
        }
    
        Cards.ShowCardType(0.2f);
    }

    public void OnCombEnd()
    {
        isCombed = false;
        ASpinEnd();
    }

    void OnSpinAnmPalyEnd()
    {
        SpinAnmPlayEnd();
    }

    public override void AddWinProbty()
    {
        base.AddWinProbty();
        // Sets allWildProbty rather than adding to it. wildProbty grows by 0.02 up to 0.2, so 0.1
        // becomes 0.12.
        allWildProbty = 0.05f;
      wildProbty += 0.02f;
        wildProbty = Mathf.Min(wildProbty, 0.2f);
       
    }
    public override void SubWinProbty()
    {
        base.SubWinProbty();
        // Zero turns off the all-Wild branch. wildProbty drops by 0.02 but not below 0.02.
        allWildProbty = 0;
        wildProbty -= 0.02f;
        wildProbty = Mathf.Max(wildProbty, 0.02f);
    }
}
