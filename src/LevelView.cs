/*
 * Shows the player's current level, set at Start and refreshed on each level-up message. The
 * listener is added in Awake and removed in OnDestroy, so no message reaches a destroyed view.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelView : MonoBehaviour {

    public Text levelText;
    private int curLevel;

    private void Awake()
    {
        Messenger.AddListener("GameData_LevelUp_Message", LevelUp);
    }

    // Use this for initialization
    void Start ()
    {
        levelText.text = GameData.Instance.curLevel.data.ToString();
    }
	
	// Update is called once per frame
	void Update ()
    {		
	}

    private void OnDestroy()
    {
        Messenger.RemoveListener("GameData_LevelUp_Message", LevelUp);
    }

    void LevelUp()
    {
        levelText.text = GameData.Instance.curLevel.data.ToString();
    }
}
