/*
 * Holds a card's stay-wild flag and card reference for Level19.
 */
using UnityEngine;
using DG.Tweening;
public class Card19 : MonoBehaviour {

    public bool isWildStay;
    public ACard myCard;
    void Start () {
        myCard = GetComponent<ACard>();
    }
	
	void Update () {
		
	}

    public void SetStayWild()
    {
        
    }
}
