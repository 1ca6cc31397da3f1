/*
 * Two UI components. Buttons gathers the child Buttons of its object, switches them as one group
 * and sends every click to a single callback that receives the button's index. GameTestView wires
 * three buttons that change Unity's global Time.timeScale and shows the current scale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 组按钮
/// </summary>
public class Buttons : MonoBehaviour
{
    public List<Button> buttons;

    private bool canClick = true;
    private bool isEnable = true;


    public bool CanClick
    {
        get
        {
            return canClick;
        }

        set
        {
            canClick = value;
            // Pushes the flag to each button in the current list, so it acts on whatever the last
            // Awake or InitButtons call collected.
            foreach (Button item in buttons)
            {
                item.interactable = canClick;
            }
        }
    }

    public bool IsEnable
    {
        get
        {
            return isEnable;
        }

        set
        {
            isEnable = value;
            foreach (Button item in buttons)
            {
                // Unlike CanClick, this switches the Button component's enabled flag rather than
                // its interactable flag.
                item.enabled = isEnable;
            }
        }
    }

    public void Awake()
    {
        // GetComponentsInChildren also returns a Button on this object itself, and skips inactive
        // children by default.
        buttons = new List<Button>(GetComponentsInChildren<Button>());
    }

    public void InitButtons()
    {
        // Rebuilds the list after children change at runtime; listeners already added stay on the
        // buttons that received them.
        buttons = new List<Button>(GetComponentsInChildren<Button>());
    }

    public void AddListeners(UnityEngine.Events.UnityAction<int> action)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            // Copies i into a new local so each lambda captures its own index; with three buttons
            // the callbacks receive 0, 1 and 2.
            int index = i;
            this.buttons[index].onClick.AddListener(
                () =>
            {
                action.Invoke(index);
            }
            );
        }
    }
}


/// <summary>
/// GameTestView
/// </summary>
public class GameTestView : MonoBehaviour {

    public Button speed10AddButton;
    public Button spedd1AddButton;
    public Button speedResetButton;
    public Text speedText;

    public float timeSpeed = 1f;


    void Start () {
        speed10AddButton.onClick.AddListener(AddSpeed10);
        spedd1AddButton.onClick.AddListener(AddSpeed1);
        speedResetButton.onClick.AddListener(ResetSpeed);

        // "n2" formats with two decimals, so a scale of 11 shows as 11.00.
        speedText.text = Time.timeScale.ToString("n2");
        DontDestroyOnLoad(this.gameObject);
    }

    void AddSpeed10()
    {
        // The addition is on the global scale, so starting from 1 two presses give 21.
        Time.timeScale += 10;
        speedText.text = Time.timeScale.ToString("n2");
    }

    void AddSpeed1()
    {
        Time.timeScale += 1;
        speedText.text = Time.timeScale.ToString("n2");
    }

    void ResetSpeed()
    {
        Time.timeScale = 1f;
        speedText.text = Time.timeScale.ToString("n2");
    }
}
