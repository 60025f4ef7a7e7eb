/*
 * Manages the menu character selection. Start shows the characters and marks the selected one.
 * Each swipe moves the selection around a ring of six slots and sends the menu camera to the
 * matching position. Other code reads the kept index through getSelectedIndex. Swipes are ignored
 * until the start camera animation reports its end, while either popup is visible, or when
 * Grandpa_Enabled locks the choice to slot 5.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour
{
    public static PlayerManager Instance;

    public CameraPathAnimator StartAnimator;

    /// <summary>
    /// Indexed by slot number and expected to hold at least six characters, matching the indices
    /// the swipe methods use.
    /// </summary>
    public List<GameObject>   PlayerList;
    int                       index                  = 0;
    bool                      isStartAnimationOver   = false;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Select the Player Skin Here
    /// </summary>
    void Start()
    {
        if(GameAttributes.Instance.Grandpa_Enabled)
        {
            // With Grandpa_Enabled, the sixth character is moved to the first one's spot and
            // becomes the only one shown.
            PlayerList[5].transform.position = PlayerList[0].transform.position;

            for(int i=0; i<PlayerList.Count;i++)
                PlayerList[i].SetActive(false);

            index =5;
            PlayerList[index ].SetActive(true);
            Reset_Player_Button(index);
        }
        else
        {
            // Otherwise every character stays active and slot 0 is the default selection.
            for(int i=0; i<PlayerList.Count;i++)
                PlayerList[i].SetActive(true);

            index = 0;
            PlayerList[index].SetActive(true);
            Reset_Player_Button(index);
        }
    }

    public int getSelectedIndex()
    {
        return index;
    }

    public void PlayStartAnimation()
    {
        if(StartAnimator)
        {
            StartAnimator.Play();
            // The event sets isStartAnimationOver, which both swipe methods wait for; each call
            // adds another handler.
            StartAnimator.AnimationFinishedEvent += StartAnimationEnds;
        }
    }

    void StartAnimationEnds()
    {
        isStartAnimationOver = true;
    }

    public void SwipeLeft() {
        if(GameAttributes.Instance.Grandpa_Enabled)
            return;

        if(!isStartAnimationOver)
            return;

        if(UserPopUp.Instance.IsUPUVisible)
            return;

        if(QCD_Controller.Instance.IsQCDVisible)
            return;
        
        // Left swipes visit the slots in the order 0, 1, 3, 5, 4, 2 and back to 0. SwipeRight
        // walks the same ring in reverse, so a left swipe and a right swipe cancel each other out.
        if(index == 0)
        {
            index = 1;
            MMCamera_Controller.Instance.MoveCameraTo(MMCamera_Controller.PlayerPosition.Player2);
        }
        else if(index == 1)
        {
            index = 3;
            MMCamera_Controller.Instance.MoveCameraTo(MMCamera_Controller.PlayerPosition.Player4);
        }
        else if(index == 3)
        {
            index = 5;
            MMCamera_Controller.Instance.MoveCameraTo(MMCamera_Controller.PlayerPosition.Player6);
        }
        else if(index == 5)
        {
            index = 4;
            MMCamera_Controller.Instance.MoveCameraTo(MMCamera_Controller.PlayerPosition.Player5);
        }
        else if(index == 4)
        {
            index = 2;
            MMCamera_Controller.Instance.MoveCameraTo(MMCamera_Controller.PlayerPosition.Player3);
        }
        else if(index == 2)
        {
            index = 0;
            MMCamera_Controller.Instance.MoveCameraTo(MMCamera_Controller.PlayerPosition.Player1);
        }

        Reset_Player_Button(index);
    }

    // Show the Right Player Selection
    void Reset_Player_Button(int playerIndex)
    {
        // Hides every selection marker and shows only the one at playerIndex, so
        // Player_Button_List needs at least six entries.
        for(int i=0; i < Player_Button_List.Count; i++)
            Player_Button_List[i].SetActive(false);

        Player_Button_List[playerIndex].SetActive(true);
    }

    public List<GameObject> Player_Button_List;

    public void SwipeRight() {
        if(GameAttributes.Instance.Grandpa_Enabled)
            return;

        if(!isStartAnimationOver)
            return;

        if(UserPopUp.Instance.IsUPUVisible)
            return;

        if(QCD_Controller.Instance.IsQCDVisible)
            return;
        
        // Example: from slot 0 a right swipe selects 2 and moves the camera to Player3. The camera
        // target is always the enum member one above the slot number.
        if(index == 0)
        {
            index = 2;
            MMCamera_Controller.Instance.MoveCameraTo(MMCamera_Controller.PlayerPosition.Player3);
        }
        else if(index == 2)
        {
            index = 4;
            MMCamera_Controller.Instance.MoveCameraTo(MMCamera_Controller.PlayerPosition.Player5);
        }
        else if(index == 4)
        {
            index = 5;
            MMCamera_Controller.Instance.MoveCameraTo(MMCamera_Controller.PlayerPosition.Player6);
        }
        else if(index == 5)
        {
            index = 3;
            MMCamera_Controller.Instance.MoveCameraTo(MMCamera_Controller.PlayerPosition.Player4);
        }
        else if(index == 3)
        {
            index = 1;
            MMCamera_Controller.Instance.MoveCameraTo(MMCamera_Controller.PlayerPosition.Player2);
        }
        else if(index == 1)
        {
            index = 0;
            MMCamera_Controller.Instance.MoveCameraTo(MMCamera_Controller.PlayerPosition.Player1);
        }

        Reset_Player_Button(index);
    }
}
