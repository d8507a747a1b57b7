/*
 * Writes a default five-slot equipment loadout when no equipBar1Name is saved or when the newbie
 * guide is at progress 1. A click, or any frame the left mouse button is held, starts the game. It
 * goes through the Loading scene, targeting either the first guided level or the main scene.
 */
using UnityEngine;

public class LoginEvent : MonoBehaviour
{
    public GameObject quitPanel;
    void Start()
    {
        if ((!GameData.HasKey("equipBar1Name")) || ((newBieGuide.guideIsOpen) && (newBieGuide.curProgress == 1)))
        {
            // This must run before the SetString calls below, which overwrite the slot names used
            // to build these State keys.
            if (GameData.HasKey("equipBar1Name") )
            {
                GameData.SetInt(GameData.GetString("equipBar1Name") + "State", -1);
                GameData.SetInt(GameData.GetString("equipBar2Name") + "State", -1);
                GameData.SetInt(GameData.GetString("equipBar3Name") + "State", -1);
                GameData.SetInt(GameData.GetString("equipBar4Name") + "State", -1);
                GameData.SetInt(GameData.GetString("equipBar5Name") + "State", -1);
            }


            GameData.SetString("equipBar1Name", "Z1_JQ_LV1");
            GameData.SetString("equipBar2Name", "Z1_SD_LV1");
            GameData.SetString("equipBar3Name", "Z1_DCP_LV1");
            GameData.SetString("equipBar4Name", "Z1_HP_LV1");
            GameData.SetString("equipBar5Name", "Z1_Fence1");

            GameData.SetString("equipBar1ID", "2001001");
            GameData.SetString("equipBar2ID", "2021001");
            GameData.SetString("equipBar3ID", "2031001");
            GameData.SetString("equipBar4ID", "2011001");
            GameData.SetString("equipBar5ID", "7000001");

            // Each default item gets State 2 and Level 1 under keys built from its name. The task
            // calls below report one depot purchase per slot.
            GameData.SetInt("Z1_JQ_LV1State", 2);
            GameData.SetInt("Z1_SD_LV1State", 2);
            GameData.SetInt("Z1_DCP_LV1State", 2);
            GameData.SetInt("Z1_HP_LV1State", 2);
            GameData.SetInt("Z1_Fence1State", 2);

            GameData.SetInt("Z1_JQ_LV1Level", 1);
            GameData.SetInt("Z1_SD_LV1Level", 1);
            GameData.SetInt("Z1_DCP_LV1Level", 1);
            GameData.SetInt("Z1_HP_LV1Level", 1);
            GameData.SetInt("Z1_Fence1Level", 1);

            taskInterface.DepotBuyTask("2001000");
            taskInterface.DepotBuyTask("2021000");
            taskInterface.DepotBuyTask("2031000");
            taskInterface.DepotBuyTask("2011000");
            taskInterface.DepotBuyTask("7000000");
        }
    }

    void Update()
    {
        // GetMouseButton is true on every frame the button is held, so BeginBtn and its sound can
        // run on several frames before the scene changes.
        if (Input.GetMouseButton(0))
        {
            BeginBtn();
        }
    }

    void BeginBtn()
    {
        AudioManager.PlaySoundName("Z1_Bnt_back_01");
        if (newBieGuide.guideIsOpen && newBieGuide.curProgress == 1)
        {
            // With BigLevel set to 0, NextLevel returns Scene_001_1, so the guided start always
            // loads that scene through the Loading screen.
            GameData.SetInt("BigLevel", 0);
            GameData.SetInt("SmallLevel", 1);
            LoadingEvent.toScenceName = LoadingEvent.NextLevel;
            Application.LoadLevel("Loading");
        }
        else
        {
            LoadingEvent.toScenceName = "main";
            Application.LoadLevel("Loading");
        }
    }

    void OnClick()
    {
        BeginBtn();
    }
}
