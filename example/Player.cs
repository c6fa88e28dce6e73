// Plays the Unity player's part: builds the scene, runs the frames, passes taps, pad moves and
// drags in, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class Player
{
    /// <summary>Builds the scene with saved data under dataPath and runs the first frame; the adverts come from the stand-in file unless another address is given.</summary>
    public Player(string dataPath, string advertsAddress = null)
    {
        Scene.Reset();
        Application.persistentDataPath = dataPath;
        GameScene.Build(advertsAddress ?? Path.Combine(AppContext.BaseDirectory, "inhouse-ads.xml"));
        Scene.Step();
    }

    static Vector2 ScreenPoint(Component c)
    {
        return tk2dUIManager.Instance.uiCamera.WorldToScreenPoint(c.transform.position);
    }

    /// <summary>Runs one command and returns the screen after it.</summary>
    public string Do(string command)
    {
        string[] w = command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return Show();
        switch (w[0])
        {
            case "tap":
                tk2dUIItem button = Find(w[1]);
                if (button == null) return "no button " + w[1] + "\n" + Show();
                button.Press(ScreenPoint(button));
                button.Release();
                Scene.Flush();
                Scene.Step();
                break;
            case "pad":
                VPad pad = w[1] == "left" ? Main.instance.gamePad.leftPad : Main.instance.gamePad.rightPad;
                if (w[2] == "off")
                {
                    pad.uiItem.Release();
                }
                else
                {
                    // The touch lands at X,Y of the pad's half size from its centre.
                    Bounds b = pad.renderer.bounds;
                    Vector3 at = b.center + new Vector3(Number(w[2]) * b.extents.x, Number(w[3]) * b.extents.y);
                    pad.uiItem.Press(tk2dUIManager.Instance.uiCamera.WorldToScreenPoint(at));
                }
                break;
            case "drag":
                Input.SetTouches(new Touch { phase = TouchPhase.Moved, position = new Vector2(Screen.width / 2, Screen.height / 2), deltaPosition = new Vector2(Number(w[1]), Number(w[2])) });
                Scene.Step();
                break;
            case "wait":
                Wait(Number(w[1]));
                break;
            case "show":
                break;
            default:
                return "unknown command " + w[0] + "\n" + Show();
        }
        return Show();
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Time.fixedDeltaTime); i > 0; i--) Scene.Step();
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>The active button of that name; a level button by the number it shows.</summary>
    static tk2dUIItem Find(string name)
    {
        foreach (tk2dUIItem item in UnityEngine.Object.FindObjectsOfType<tk2dUIItem>())
        {
            if (item.gameObject.name == name) return item;
            LevelSelectObject level = item.GetComponent<LevelSelectObject>();
            if (level != null && level.numText.text == name) return item;
        }
        return null;
    }

    /// <summary>Every active text with its name, screen position and text, then the active buttons and the sound.</summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        foreach (tk2dTextMesh t in UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>())
        {
            if (t.text == "") continue;
            Vector2 p = ScreenPoint(t);
            s.AppendLine(t.gameObject.name + " (" + Math.Round(p.x) + "," + Math.Round(p.y) + "): " + t.text.Replace("\n", " / "));
        }
        List<string> buttons = new List<string>();
        foreach (tk2dUIItem item in UnityEngine.Object.FindObjectsOfType<tk2dUIItem>())
        {
            LevelSelectObject level = item.GetComponent<LevelSelectObject>();
            buttons.Add(level != null ? "level " + level.numText.text : item.gameObject.name);
        }
        s.AppendLine("buttons: " + string.Join(", ", buttons));
        if (Main.instance.gameScreen.gameObject.activeInHierarchy)
        {
            // What the 3D view would show: day or night, the weather, and where the sea lies around the camera.
            Weather w = Main.instance.weather;
            Vector3 sea = Vector3.zero, cam = Main.instance.gameCam.transform.position;
            Paralax[] tiles = UnityEngine.Object.FindObjectsOfType<Paralax>();
            foreach (Paralax tile in tiles) sea += tile.transform.position / tiles.Length;
            s.AppendLine("world: " + RenderSettings.skybox + ", sun " + Main.instance.gameScreen.sun.intensity + ", rain " + (w.rain.emit ? "on" : "off") + ", sand " + (w.sand.enableEmission ? "on" : "off")
                + ", camera at (" + Math.Round(cam.x) + "," + Math.Round(cam.z) + "), sea around (" + Math.Round(sea.x) + "," + Math.Round(sea.z) + ")");
        }
        SoundHandler sound = Main.instance.soundHandler;
        List<string> sounds = new List<string>();
        foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            if (a.isPlaying && a.clip != null && a.gameObject.name == a.clip.name && a.transform.parent == null) sounds.Add(a.clip.name);
        s.AppendLine("music: " + (sound.musicSource.clip == null ? "none" : sound.musicSource.clip.name) + " at " + sound.musicSource.volume + "; sounds: " + string.Join(", ", sounds));
        return s.ToString();
    }
}
