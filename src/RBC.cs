/*
 * Reads the process command line once and sets the current robot, level and start point from
 * recognised keywords, then may load the level's scene right away. The static flag keeps any later
 * Awake, in this or another scene, from parsing again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class RBC : MonoBehaviour {
    public static bool bRBCAlreadyRun = false;     //allows systems to check if this has run yet

    //handles app redirect from the command line
    void Awake() {

        if (!bRBCAlreadyRun)
        {
            bRBCAlreadyRun = true;
            parseRBCData();

        }
    }

    private void parseRBCData() {

        bool bStartGameLaunch = false;
        string RBC_StartPointName = null;

        string[] commandLineArguments = System.Environment.GetCommandLineArgs();       //Gets the command line from the parent application
        foreach (string arg in commandLineArguments)
        {
            // Keywords match case-insensitively one argument at a time; unknown arguments are
            // ignored and a later keyword of the same kind overrides an earlier one.
            switch (arg.ToLower()) {


                case "launchbotiq":
                    RobotInfo.current = RobotInfo.List.Lookup("VEX Launchbot IQ");
                    break;
                case "clawbotdeluxeiq":
                    RobotInfo.current = RobotInfo.List.Lookup("Clawbot IQ - Deluxe");
                    break;
                case "clampbotiq":
                    RobotInfo.current = RobotInfo.List.Lookup("VEX IQ Clampbot");
                    break;
                case "stretchiq":
                    RobotInfo.current = RobotInfo.List.Lookup("VEX IQ Stretch");
                    break;

                case "robot_skills":
                    LevelInfo.current = ProductInfo.current.levels.Lookup("ROBOT SKILLS");
                    break;
                case "programming_skills":
                    LevelInfo.current = ProductInfo.current.levels.Lookup("PROGRAMMING SKILLS");
                    break;

                case "spnear":
                    RBC_StartPointName = "spnear";
                    break;
                case "spfar":
                    RBC_StartPointName = "spfar";
                    break;

                case "autoloadgame":
                    bStartGameLaunch = true;
                    break;
            }


        }

        // Looked up after the loop so it uses the level chosen by any argument, whatever order the
        // arguments came in.
        if (RBC_StartPointName != null) {
            LevelInfo.currentStartingPoint = LevelInfo.current.startpoints.Lookup(RBC_StartPointName);
        }


        // The scene loads only when autoloadgame was passed and the current robot has a name.
        if (bStartGameLaunch && RobotInfo.current.name!= null)
        {
            LevelInfo.current.scene.Load();
        }




    }
	
}
