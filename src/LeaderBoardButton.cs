/*
 * Each click of the attached Button posts the stored coin total through MGooglePlay, then shows
 * the leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;
using ZenvoVex;

public class LeaderBoardButton:MonoBehaviour{

	static UnityEngine.Events.UnityAction lh;
	void Start()
	{
	    GetComponent<Button> ().onClick.AddListener (delegate {
            MGooglePlay.Instance.PostCoins(GameData.Instance.totalCoins.data);

			MGooglePlay.Instance.ShowLeader();
		});
	}
	
}
