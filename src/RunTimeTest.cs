/*
 * Debug panel that survives scene loads. Three buttons adjust Unity's global time scale. Each
 * button found under the two parent transforms opens something named after its own GameObject,
 * either a mini game or a module UI, and then destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// RunTimeTest
/// </summary>
public class RunTimeTest : MonoBehaviour
{
    public Button closeButton;

    public Transform bonusTestButtons;
    public Transform modulesButtonsParent;

    public Button speed10AddButton;
    public Button spedd1AddButton;
    public Button speedResetButton;
    public Text speedText;

    public float timeSpeed = 1f;

    List<Button> bonusGameButtons = new List<Button>();
    List<Button> modulesViewButtons = new List<Button>();

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        closeButton.onClick.AddListener(CloseTestView);

        speed10AddButton.onClick.AddListener(AddSpeed10);
        spedd1AddButton.onClick.AddListener(AddSpeed1);
        speedResetButton.onClick.AddListener(ResetSpeed);

        // "n2" shows two decimals, so the default scale reads 1.00.
        speedText.text = Time.timeScale.ToString("n2");
        DontDestroyOnLoad(this.gameObject);

        // Only active buttons are found, because GetComponentsInChildren skips inactive objects by
        // default.
        bonusGameButtons.AddRange(bonusTestButtons.GetComponentsInChildren<Button>());
        for (int i = 0; i < bonusGameButtons.Count; i++)
        {
            // A fresh local per pass gives each lambda its own index instead of the shared loop
            // variable.
            int index = i;
            bonusGameButtons[index].onClick.AddListener(() =>
            {
                // The path repeats the object name, so a button named Bonus1 opens Bonus1/Bonus1.
                string path = bonusGameButtons[index].gameObject.name + "/" + bonusGameButtons[index].gameObject.name;
                MiniGameView.instance.ShowAMiniGame<AMiniGame>(path, 100, 3, null);
                CloseTestView();
            });
        }

        modulesViewButtons.AddRange(modulesButtonsParent.GetComponentsInChildren<Button>());
        for (int i = 0; i < modulesViewButtons.Count; i++)
        {
            int index = i;
            modulesViewButtons[index].onClick.AddListener(() =>
            {
                // Module paths take a Modules/ prefix, so a button named Shop loads
                // Modules/Shop/Shop.
                string path = "Modules/" + modulesViewButtons[index].gameObject.name + "/" + modulesViewButtons[index].gameObject.name;
                TopUI.instance.LoadUI<Transform>(path, AUILayer.defMaskAlpha);
                CloseTestView();
            });
        }
    }

    private void Update()
    {
    }

    void AddSpeed10()
    {
        // Increments the global scale, so starting from 1 two presses give 21.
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

    void CloseTestView()
    {
        // Destroying the panel's GameObject removes all its buttons, so any launcher fires at most
        // once for each panel instance.
        Destroy(this.gameObject);
    }
}
