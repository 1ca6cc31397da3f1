/*
 * Shows a hit animation over an in-game card. The animation object is created once from the
 * level's template, reused on later hits, and hidden two seconds after the most recent hit.
 */
using UnityEngine;
 
public class Card14 : MonoBehaviour
{
    public GameObject beAttackAnm;

    public ACard card;

    void Start()
    {
        card = GetComponent<ACard>();
    }

    public void ChangeType()
    {

    }

    public void PlayBeAttackAnm()
    {
        if (card.isInGame)
        {
            if (beAttackAnm == null)
            {
                beAttackAnm = Instantiate(SlotLevel14.instance.cardBeAttackAnm);
            }
            beAttackAnm.transform.position = transform.position;
            // Turning the object off and on again restarts the animation even when it is already
            // showing.
            beAttackAnm.gameObject.SetActive(false);
            beAttackAnm.gameObject.SetActive(true);

            // Hides the animation two seconds after the last hit.
            CancelInvoke("DisActiveAm");
            Invoke("DisActiveAm", 2);
        }
    }

    void DisActiveAm()
    {
        if (beAttackAnm)
            beAttackAnm.SetActive(false);
    }
 }
