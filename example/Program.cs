using System;
using System.Globalization;
using System.IO;
using UnityEngine;

//plays the Unity player's part: builds each level's scene, runs its frames and takes the player's keys
//and the scene's events from standard input, a line at a time
class Program
{
    static game level;
    static bool loaded;

    static void Main()
    {
        Application.levelCount = 3;
        Application.load = Build;
        Application.LoadLevel(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ');
            int frames = 1;
            switch (words[0])
            {
                case "wait": frames = (int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * 10); break;
                case "R": Press(KeyCode.R); break;
                case "F1": Press(KeyCode.F1); break;
                case "car": level.carParked = true; break;
                case "trailer": level.trailerParked = true; break;
                case "hitch": level.connected = true; break;
                case "crash": level.Crashed(); break;
                case "cargo": level.CargoLost(); break;
            }
            Frames(frames);
        }
    }

    //a level's scene as a Unity scene would hold it: the car, a trailer on odd levels, and the level manager
    static void Build(int index)
    {
        GameObject.scene.Clear();
        new GameObject("car").AddComponent<Car>();
        if (index % 2 == 1)
            new GameObject("trailer");
        level = new GameObject(null).AddComponent<game>();
        level.timeLeft = 60;
        level.timerDelay = 2;
        level.skin = GUISkin.Load(Path.Combine(AppContext.BaseDirectory, "skin.txt"));
        level.Awake();
        level.Start();
        loaded = true;
    }

    static void Press(KeyCode key)
    {
        Input.keysDown.Add(key);
        Input.keysUp.Add(key);
    }

    //frames of 0.1 s; a level that has just been loaded gets its first frame before it is shown
    static void Frames(int count)
    {
        Time.deltaTime = 0.1f;
        for (int i = 0; i < count || loaded; i++)
        {
            loaded = false;
            level.Update();
            Input.keysDown.Clear();
            Input.keysUp.Clear();
        }
        GUI.drawn.Clear();
        level.OnGUI();
        Console.WriteLine("level " + Application.loadedLevel + ": " + string.Join(", ", GUI.drawn));
    }
}
