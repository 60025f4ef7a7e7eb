/*
 * Shows or hides the mission panel, which starts hidden. Each show refreshes the regular and daily
 * mission lists from their managers, and the back button hides the panel and moves the camera back
 * toward the main view.
 */
using UnityEngine;

public class MissionUI_Controller : MonoBehaviour
{
    public static MissionUI_Controller Instance;
    /// <summary>
    /// Kept in step with the panel by ShowHide_MissionMenu.
    /// </summary>
    public bool IsMissionMenuVisible;
    public Transform MissionSetParent;
    public Transform DailyMissionSetParent;
    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        ShowHide_MissionMenu(false);
    }

    public void ShowHide_MissionMenu(bool Show)
    {
        gameObject.GetComponent<dfPanel>().enabled = Show;
        gameObject.GetComponent<dfPanel>().IsEnabled = Show;
        gameObject.GetComponent<dfPanel>().IsVisible = Show;
        IsMissionMenuVisible = Show;
        if (Show)
        {
            Mgr_Missions.Instance.UpdateMissionValues(MissionSetParent);
            Mgr_DailyMissions.Instance.UpdateDailyMissionValues(DailyMissionSetParent);
        }
    }

    #region UIBUTTON_CLICK_FUNCTIONS
    public void OnClick_BackButton()
    {
        ShowHide_MissionMenu(false);
        MMCamera_Controller.Instance.MoveToPoint(MMCamera_Controller.TargetCamPoint.TowardsMain_FromMission);
    }
    #endregion

}
