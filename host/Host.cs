using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene, runs frames of 1/60 s and takes typed commands, standing in for
/// the mouse, the keyboard, the UI's buttons, the ad and rating services and the screen.
/// </summary>
public class Host
{
    public const float FrameTime = 1f / 60;

    public readonly GameScene Scene;
    readonly List<string> services = new List<string>();

    public Host()
    {
        Engine.Clear();
        Scene = GameScene.Build();
        Interop.AdsEnabled += (sender, e) => services.Add("ads shown");
        Interop.AdsDisabled += (sender, e) => services.Add("ads hidden");
        Interop.RateAppButtonPress += (sender, e) => services.Add("rate request");
        Frames(1);
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count && !Application.HasQuit; i++)
            Engine.Frame(FrameTime);
    }

    /// <summary>Runs one command line and returns the screen after it, or null for a blank or comment line.</summary>
    public string Run(string line)
    {
        int comment = line.IndexOf('#');
        string[] words = (comment >= 0 ? line.Substring(0, comment) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        var output = new StringBuilder("> " + string.Join(" ", words) + "\n");
        switch (words[0])
        {
            case "wait":
                Frames(Math.Max(1, (int)Math.Round(Number(words, 1) / FrameTime)));
                break;
            case "press":
            case "tap":
                Input.mousePosition = new Vector3(Number(words, 1), Number(words, 2), 0);
                Input.SetFire1(true);
                Frames(1);
                if (words[0] == "tap") goto case "release";
                break;
            case "move":
                Input.mousePosition = new Vector3(Number(words, 1), Number(words, 2), 0);
                Frames(1);
                break;
            case "release":
                Input.SetFire1(false);
                Frames(1);
                break;
            case "key":
                if (words.Length > 1 && words[1] == "escape") Input.PressKey(KeyCode.Escape);
                else output.Append("unknown key\n");
                Frames(1);
                break;
            case "click":
                if (!Click(words.Length > 1 ? words[1] : "")) output.Append("no such button or toggle in view\n");
                Frames(1);
                break;
            case "resize":
                Screen.SetResolution((int)Number(words, 1), (int)Number(words, 2), false);
                Frames(1);
                break;
            case "deactivate":
                Interop.AppDeactivated();
                Frames(1);
                break;
            case "show":
                Frames(1);
                foreach (var r in UnityEngine.Object.FindObjectsOfType<Renderer>())
                    if (r.isVisible) output.Append("sees " + r.name + " " + r.transform.position + "\n");
                break;
            default:
                output.Append("unknown command; commands: wait S, press X Y, move X Y, release, tap X Y, key escape, click NAME, resize W H, deactivate, show\n");
                Frames(1);
                break;
        }
        // One more frame, so the screen shows what the command did.
        if (words[0] != "wait") Frames(1);
        return output.Append(View()).ToString();
    }

    static float Number(string[] words, int index)
    {
        float value;
        return index < words.Length && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
    }

    /// <summary>A button or toggle of the screen in view, wired as the scene's UI wires it.</summary>
    bool Click(string name)
    {
        GameObject panel;
        Action action;
        switch (name)
        {
            case "start": panel = Scene.StartPanel; action = GlobalData.Menu.StartGame; break;
            case "about": panel = Scene.StartPanel; action = GlobalData.Menu.AboutButtonPress; break;
            case "rate": panel = Scene.StartPanel; action = GlobalData.Menu.RateButtonPress; break;
            case "pause": panel = Scene.HudCanvas; action = GlobalData.GamePlay.Pause.Pause; break;
            case "quit": panel = Scene.PausePanel; action = GlobalData.GamePlay.Pause.Quit; break;
            case "newgame": panel = Scene.GameOverCanvas; action = GlobalData.GameOver.NewGame; break;
            case "exit": panel = Scene.GameOverCanvas; action = GlobalData.GameOver.Exit; break;
            case "sound": panel = Scene.SoundToggle.gameObject; action = Toggle(Scene.SoundToggle, GlobalData.MySoundLogic.SoundToggle); break;
            case "preview": panel = Scene.PreviewToggle.gameObject; action = Toggle(Scene.PreviewToggle, Scene.Player.GetComponent<StepLogic>().TogglePreview); break;
            default: return false;
        }
        if (!panel.activeInHierarchy) return false;
        GlobalData.MySoundLogic.Button.Play();
        action();
        return true;
    }

    static Action Toggle(Toggle toggle, Action changed)
    {
        return () =>
        {
            toggle.isOn = !toggle.isOn;
            changed();
        };
    }

    /// <summary>The screen: states, the player, texts and toggles, what was heard and drawn, the services called.</summary>
    public string View()
    {
        var s = new StringBuilder();
        s.Append("state " + GlobalData.Game.State + " " + GlobalData.GamePlay.State + ", player " + Scene.Player.transform.position);
        s.Append(RenderSettings.skybox != null ? ", sky " + RenderSettings.skybox.name + "\n" : "\n");
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            if (text.enabled) s.Append("text " + text.name + ": " + text.text + "\n");
        foreach (var toggle in UnityEngine.Object.FindObjectsOfType<Toggle>())
            s.Append("toggle " + toggle.name + ": " + (toggle.isOn ? "on" : "off") + "\n");
        if (AudioSource.Played.Count > 0) s.Append("played " + string.Join(", ", AudioSource.Played) + "\n");
        AudioSource.Played.Clear();
        foreach (var drawn in GUI.Drawn)
            s.Append("gui " + drawn + "\n");
        foreach (var segment in GL.Lines)
            s.Append(string.Format(CultureInfo.InvariantCulture, "input line ({0:0}, {1:0}) to ({2:0}, {3:0})\n", segment[0].x, segment[0].y, segment[1].x, segment[1].y));
        foreach (var service in services)
            s.Append(service + "\n");
        services.Clear();
        if (Application.HasQuit) s.Append("quit\n");
        return s.ToString();
    }
}
