/*
 * Shows a consent popup whose toggle button switches between agreed and disagreed looks, giving
 * the start button a listener only while agreed. Starting records consent and replaces this scene
 * with the intro scene. Agree and Disagree rewire both buttons each time, so each button holds at
 * most one listener.
 */
using Day7AdPlugin;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PermissionScene : BCScene
{
    enum State
    {
        NONE,
        POPUP
    }
    [SerializeField]
    GameObject popup;
    [SerializeField]
    Button agreeToggle;
    [SerializeField]
    Button gameStartBtn;
    [SerializeField]
    Sprite toggleOnSpt;
    [SerializeField]
    Sprite toggleOffSpt;
    [SerializeField]
    Sprite gameStartOnSpt;
    [SerializeField]
    Sprite gameStartOffSpt;
    [SerializeField]
    State currentState;
    Coroutine permissionCheckCoroutine;

    void Awake()
    {
        popup.SetActive(true);
        // Starting disagreed leaves the start button with no listener until the toggle is pressed.
        Disagree();
    }

    public void OpenPermissionURL()
    {


        Application.OpenURL(DevInfo.PermissionURL);
    }

    public void AgreeBtnFunc()
    {
        Popup();
    }


    void Popup()
    {
        currentState = PermissionScene.State.POPUP;
        popup.SetActive(true);
        Disagree();
    }


    void Agree()
    {
        gameStartBtn.image.sprite = gameStartOnSpt;
        // Clearing first stops repeated toggling from stacking duplicate StartGameFunc calls.
        gameStartBtn.onClick.RemoveAllListeners();
        gameStartBtn.onClick.AddListener(StartGameFunc);

        agreeToggle.image.sprite = toggleOnSpt;
        agreeToggle.onClick.RemoveAllListeners();
        agreeToggle.onClick.AddListener(Disagree);

    }
    void Disagree()
    {
        gameStartBtn.image.sprite = gameStartOffSpt;
        // Removing the listener is what disables starting; the sprite only changes appearance.
        gameStartBtn.onClick.RemoveAllListeners();

        agreeToggle.image.sprite = toggleOffSpt;
        agreeToggle.onClick.RemoveAllListeners();
        agreeToggle.onClick.AddListener(Agree);
    }
    public void StartGameFunc()
    {


        UserData.AgreePrivacy = true;

        BCSceneManager.Instance.Action(BCSceneManager.ACTION.ACTION_REPLACE, "IntroScene", null);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// After half a second, reopens the popup in the disagreed state if the permission check
    /// returns true.
    /// </summary>
    IEnumerator PermissionCheck()
    {
        yield return new WaitForSeconds(0.5f);
        if (AndroidInterface.checkPermission())
        {
            Popup();
        }
    }
}
