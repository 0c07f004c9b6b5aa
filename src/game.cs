using UnityEngine;

[System.Serializable]
public class game : MonoBehaviour
{
    //restart variables
    bool restartLevel;

    //next level
    public bool nextLevel; 

    //when the restart is triggered, start a timer
    bool setTimer;
    float timer;
    public float timerDelay;

    //time left
    bool runTimer = true;
    public float timeLeft;
    int min;
    int sec;

    public GUISkin skin;

    bool outOfTime;
    bool crashed;
    bool cargoLost;


    //the trailer and car gameobjects
    GameObject trailerObject;
    GameObject carObject;

    //check to see if the car is parked
    [HideInInspector]
    public bool carParked;

    //check to see if the trailer is parked
    [HideInInspector]
    public bool trailerParked;

    //get the car script from the linked car
    Car carScript;

    //is a trailer 
    bool isTrailer;

    //connected state
    [HideInInspector]
    public bool connected;

    bool help;

    /// <summary>
    /// A missing "car" tag makes FindGameObjectWithTag return null, and GetComponent then throws.
    /// </summary>
    public void Awake ()
    {
        //get the car Script
        carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
    }

    public void Start ()
    {
        //check to see if we're a lorry
        GameObject checkTrailer = GameObject.FindGameObjectWithTag("trailer");

        // Whether there is a trailer is decided once at start; a trailer spawned later is ignored.
        if (checkTrailer)
            isTrailer = true;
    }

    public void Update ()
    {
        //calculate time
        min = (int)timeLeft/60;
        // The cast binds before % and /, so 125.7 seconds gives min 2 and sec 5, shown as "02:05".
        sec = (int)timeLeft%60;

        //calculate time
        if (runTimer)
        {
            if (timeLeft > 0)
            {
                // The value can dip just below zero; the next frame clamps it and ends the level.
                timeLeft -= 1*Time.deltaTime;
            }   
            else
            {
                timeLeft = 0;
                // OutOfTime clears runTimer, so this branch runs only once.
                OutOfTime();
            }
        }

        //check the timer
        if (setTimer)
        {
            if (timer < timerDelay)
            {
                timer += 1 * Time.deltaTime;
            }
            else
            {
                // restartLevel is checked before nextLevel, so a failure wins if both are set.
                timer = 0;
                
                //finally restart the level
                if (restartLevel)
                    RestartLevel();
                else if (nextLevel)
                    LoadNewLevel();
            }
        }

        if (isTrailer)
        {
            //check if both car and trailer are parked
            if (carParked && trailerParked)
            {
                Debug.Log ("level ended");
                // This runs every frame while both are parked, so NextLevel repeats until the
                // delay expires and a scene loads.
                NextLevel();
            }
        }
        else
        {
            //check if the car is parked
            if (carParked)
            {
                //let's clear the level
                SendMessage("GameOver", true);
                Debug.Log("level ended");
                NextLevel();
            }
        }

        if (Input.GetKeyDown(KeyCode.R))
            RestartLevel();

        // Toggles on key release, once per press.
        if (Input.GetKeyUp(KeyCode.F1))
            if (help)
                help = false;
            else
                help = true;
    }
    
    public void OutOfTime() 
    {
        SendMessage("GameOver", false);
        outOfTime = true;
        setTimer = true;
        restartLevel = true;
        runTimer = false;
        carScript.OutOfTime();
    }

    public void CargoLost()
    {
        SendMessage("GameOver", false);
        cargoLost = true;
        setTimer = true;
        restartLevel = true;
        runTimer = false;
    }

    public void Crashed()
    {
        SendMessage("GameOver", false);
        crashed = true;
        setTimer = true;
        restartLevel = true;
        runTimer = false;
    }

    /// <summary>
    /// restartLevel is left untouched, so a failure flagged earlier still restarts instead of
    /// advancing.
    /// </summary>
    public void NextLevel()
    {
        SendMessage("GameOver", true);

        //we finished here. lets load the next level after the delay
        nextLevel = true;
        setTimer = true;
        runTimer = false;
        carScript.Clear();
    }

    public void RestartLevel()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void LoadNewLevel()
    {
        // The last build index, one less than the number of scenes in Build Settings. With 5 scenes
        // it is 4, and finishing scene 4 wraps back to scene 0.
        int lastLevel = Application.levelCount - 1;
        int currentLevel = Application.loadedLevel; // current scene

        // if we are not on the last level
        if (currentLevel < lastLevel)
        {
            Application.LoadLevel(currentLevel + 1); // next scene in Build Settings 
        }
        else 
        {
            Application.LoadLevel(0); // scene 0 in Build Settings
        }
    }

    public void OnGUI()
    {
        // Every style name drawn below must exist in this skin.
        GUI.skin = skin;

        //feedback messages
        // The x value is the label's left edge, not its centre.
        GUI.Label(new Rect(Screen.width/2, 50, 200, 30), FormatTime(), "time");
                
        //car
        if (carParked != true)
            GUI.Label(new Rect(10, Screen.height/3, 217-39, 270-212), "", "cnpark");
        else
            GUI.Label(new Rect(10, Screen.height/3, 217-39, 270-212), "", "cpark");

        //trailer
        if (isTrailer)
        {
            if (connected)
            {
                //trailer bottom left
                if (trailerParked != true)
                    GUI.Label(new Rect(178, 720-30, 395-178, 30), "", "tnpark");
                else
                    GUI.Label(new Rect(178, 720-30, 395-178, 30), "", "tpark");
            }
            else
            {
                //trailer bottom left
                if (trailerParked != true)
                    GUI.Label(new Rect(220, 720-30, 437-220, 30), "", "tnpark");
                else
                    GUI.Label(new Rect(220, 720-30, 437-220, 30), "", "tpark");
            }
        }

        //check to see if the player has lost
        if (crashed)
            GUI.Label(new Rect(327, 313, 626, 94), "", "crashed");
        else if (outOfTime)
            GUI.Label(new Rect(194, 313, 892, 94), "", "outoftime");
        else if (cargoLost)
            GUI.Label(new Rect(228, 313, 824, 94), "", "cargolost");

        // This is drawn on top of any failure message that is also set.
        if (nextLevel) 
            GUI.Label(new Rect(413, 313, 454, 94), "", "clear");
    }

    public string FormatTime()
    {
        string formatString = null;

        // Pads single digits, so min 3 and sec 7 give "03:07"; minutes above 99 show in full.
        if (min < 10) formatString = "0" + min + ":";
        else formatString = min + ":"; 

        if (sec < 10) formatString += "0" + sec;
        else formatString += sec;
        
        return formatString;
    }
}
