/*
 * Keeps a card wild across spins. SetWildStayIn creates a mask from the level's specailGo over the
 * card on the first call only, fades the card sprite and shows the mask. DestroyWildMask restores
 * the sprite alpha and destroys the mask.
 */
using UnityEngine;
using DG.Tweening;
public class Card02 : MonoBehaviour {

    ACard myCard;

    public bool isStayInWild = false;
    public GameObject wildMask;
	void Start () {
        myCard = GetComponent<ACard>();
	}

    public bool SetWildStayIn()
    {
        bool isNew = false;
        if (wildMask == null)
        {
            isNew = true;
            wildMask = Instantiate(BaseLevel.instance.specailGo);
            wildMask.transform.SetParent(Cards.instance.transform);
            wildMask.transform.position = transform.position + new Vector3(0,0, 0);
            wildMask.gameObject.name=myCard.myGroup.ToString()+"_"+ myCard.myRow.ToString();
        }

        myCard.cardSpiRender.DOColor(new Color(1, 1, 1, 0), 0.5f);
        wildMask.SetActive(true);
        // True only when the mask was created in this call; SlotLevel2 uses this to delay its
        // result check.
        return isNew;
    }

    public void DestroyWildMask()
    {
        if (wildMask!=null)
        {
            myCard.cardSpiRender.SetAlpha(1);
            Destroy(wildMask);
        }
    }
}
