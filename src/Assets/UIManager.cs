/*
 * Drives the game's on-screen labels and modal panels from state held in GameManager and
 * GameConfig. Each frame, Update rewrites the money and day labels and shows the ready button only
 * while planning after a prop has been bought. Opening any panel sets uiClicked and cameraLock and
 * freezes time with Time.timeScale 0, while StartGame and ResumeGame set it back to 1 and release
 * the lock. Other scripts reach it through the static instance, and Start opens the objective
 * panel, so play begins paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if several UIManagers exist, the last one to wake is kept.
    /// </summary>
    public static UIManager instance = null;

    public Sprite propBuyButton;
    public Sprite propRepairButton;
    public Sprite propUseButton;
    public Button readyButton;
    public Button menuButton;

    public Text moneyText;
    public Text daysText;

    public GameObject menuPanel;
    public GameObject gameOverPanel;
    public GameObject victoryPanel;
    public GameObject objectivePanel;
    public GameObject repairPanel;

    [HideInInspector]
    public bool cameraLock;
    [HideInInspector]
    public CameraLogic cameraLogic;
    [HideInInspector]
    public bool uiClicked;

    void Awake()
    {
        instance = this;
        // Needs a main camera carrying CameraLogic at Awake time, otherwise cameraLogic stays
        // null.
        cameraLogic = Camera.main.GetComponent<CameraLogic>();
    }

    void Start()
    {
        ShowObjectivePanel();
    }


    // Update the visibility of the ready button.
    void UpdateReadyButton()
    {
        if (GameManager.instance.planing == true && GameManager.instance.boughtProp == true)
        {
            readyButton.gameObject.SetActive(true);
        }
        else
        {
            readyButton.gameObject.SetActive(false);
        }
    }

    // Update the money text.
    void UpdateMoneyText()
    {
        // With money 120 and a goal of 500 this shows "$120 / $500".
        moneyText.text = "$" + GameManager.instance.money.ToString() + " / $" + GameConfig.money_goal;
    }

    // Update the day text.
    void UpdateDayText()
    {
        daysText.text = "Day " + GameManager.instance.day + " of " + GameConfig.days_total;
    }

    // Show the menu panel.
    public void ShowMenuPanel()
    {
        uiClicked = true;
        cameraLock = true;
        // A time scale of 0 halts time-scaled motion, but Update still runs, so the labels keep
        // refreshing behind the menu.
        Time.timeScale = 0;
        menuPanel.SetActive(true);
    }

    // Resume the game and close the menu panel.
    public void ResumeGame()
    {
        uiClicked = true;
        Time.timeScale = 1;
        cameraLock = false;
        menuPanel.SetActive(false);
        // Also hides the repair panel, so this handler closes either panel.
        repairPanel.SetActive(false);
    }

    // Show the game over panel.
    public void ShowGameOverPanel()
    {
        uiClicked = true;
        Time.timeScale = 0;
        cameraLock = true;
        gameOverPanel.SetActive(true);
    }

    // Show the victory panel.
    public void ShowVictoryPanel()
    {
        uiClicked = true;
        Time.timeScale = 0;
        cameraLock = true;
        victoryPanel.SetActive(true);
    }

    // Show the objective panel.
    public void ShowObjectivePanel()
    {
        uiClicked = true;
        Time.timeScale = 0;
        cameraLock = true;
        objectivePanel.SetActive(true);
    }

    // Show the repair panel.
    public void ShowRepairPanel()
    {
        uiClicked = true;
        Time.timeScale = 0;
        cameraLock = true;
        repairPanel.SetActive(true);
    }

    // Hide the objective panel and start the game.
    public void StartGame()
    {
        uiClicked = true;
        Time.timeScale = 1;
        cameraLock = false;
        objectivePanel.SetActive(false);
    }

    // Reload the level.
    public void RestartGame()
    {
        // Reloads the current scene by index, which rebuilds this manager and its panels.
        Application.LoadLevel(Application.loadedLevel);
    }

    // Exit the game.
    public void ExitGame()
    {
        Application.Quit();
        ResumeGame();
    }

    void Update()
    {
        UpdateReadyButton();
        UpdateMoneyText();
        UpdateDayText();
    }
}
