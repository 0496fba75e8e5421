/*
 * Turns each typed command line into simulated player input on the loaded scene. Waiting and
 * tapping advance the engine in fixed steps of FrameTime, and turning writes the main camera's
 * local angles. Align searches nearby poses for one where the triangle covers the current frame's
 * stars. Click calls the methods a button's handler would, Label writes into a constellation's
 * InputField, and Show prints the visible state. Every command reads singletons such as
 * CamMgr.Instance, GameManager.Instance and CheckObj.Instance, so the scene must be loaded before
 * the first command runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CompleteProject;
using Game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's part: each typed command becomes the player's input, run through frames of 1/30 s.
/// </summary>
public static class Player
{
    /// <summary>
    /// Wait rounds a duration to whole frames of this length, so 1 s is 30 steps.
    /// </summary>
    public const float FrameTime = 1.0f / 30.0f;

    /// <summary>
    /// Run prints this for an unknown command or a wrong word count, and Program prints it when a
    /// number fails to parse.
    /// </summary>
    public const string Help = "commands: wait SECONDS | turn PITCH YAW | aim NAME | align | tap | click BUTTON | label N TEXT | show | quit\n"
        + "buttons: next-step, unlock, edit, exit-edit, remove-ads, restore";

    /// <summary>
    /// Maps command words to scene object names. Click and Show find those objects with
    /// GameObject.Find, so a button whose object is inactive counts as not shown.
    /// </summary>
    static Dictionary<string, string> buttons = new Dictionary<string, string>
    {
        { "next-step", "NextStep" }, { "unlock", "Unlock" }, { "edit", "EditMode" },
        { "exit-edit", "ExitEditMode" }, { "remove-ads", "RemoveAds" }, { "restore", "Restore" }
    };

    /// <summary>
    /// The main camera's transform, which Turn writes and Show and Align read back.
    /// </summary>
    static Transform View
    {
        get { return CamMgr.Instance.MainCam.transform; }
    }

    /// <summary>
    /// Counts as the title screen when there is no StartGame instance or its object is active in
    /// the hierarchy.
    /// </summary>
    static bool AtTitle
    {
        get { return StartGame.Instance == null || StartGame.Instance.gameObject.activeInHierarchy; }
    }

    static BaseGameFrame CurrentFrame
    {
        get { return GameManager.Instance.baseGameFrameList[GameManager.Instance.curFrameIndex]; }
    }

    public static void Run(string line)
    {
        // Splits into at most three parts, so a label's text keeps its spaces: "label 2 Big
        // Dipper" gives "label", "2" and "Big Dipper". "turn 1 2 3" gives "2 3" as the yaw word,
        // which fails to parse.
        string[] words = line.Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        // An empty or blank line becomes "" and passes every branch without printing anything.
        string command = words.Length > 0 ? words[0] : "";
        if (command == "wait" && words.Length == 2)
        {
            Wait(Number(words[1]));
        }
        else if (command == "turn" && words.Length == 3)
        {
            Turn(Number(words[1]), Number(words[2]));
        }
        else if (command == "aim" && words.Length == 2)
        {
            Aim(words[1]);
        }
        else if (command == "align")
        {
            Align();
        }
        else if (command == "tap")
        {
            Tap();
        }
        else if (command == "click" && words.Length == 2)
        {
            Click(words[1]);
        }
        else if (command == "label" && words.Length == 3)
        {
            // int.Parse throws FormatException on a non-number, which Program catches.
            Label(int.Parse(words[1]), words[2]);
        }
        else if (command == "show")
        {
            Show();
        }
        else if (command != "")
        {
            Console.WriteLine(Help);
        }
    }

    static float Number(string word)
    {
        // The invariant culture makes "0.5" parse the same on any machine locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    public static void Wait(float seconds)
    {
        // Math.Round rounds half to even, and anything under half a frame, or a negative duration,
        // gives zero steps.
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            Engine.Step(FrameTime);
        }
    }

    // Pitch turns the view down, yaw to the right, in degrees.
    public static void Turn(float pitch, float yaw)
    {
        View.localEulerAngles = new Vector3(pitch, yaw, 0);
    }

    public static void Aim(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("nothing named " + name + " is shown");
            return;
        }
        // Pitch is the negated elevation angle because positive pitch looks down, and yaw is 0
        // along +z and 90 along +x. For example, a target at offset (0, 1, 1) gives pitch -45 and
        // yaw 0.
        Vector3 d = target.transform.position - View.position;
        Turn(-(float)(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI));
    }

    // Turns the view, nearest poses first, until the triangle covers the stars it is meant for.
    public static bool Align()
    {
        // On the title screen the triangle is checked against the start frame, otherwise against
        // the current constellation.
        BaseGameFrame frame = AtTitle ? StartGame.Instance.startGameFrame : CurrentFrame;
        if (frame == null || CheckObj.Instance.objList.Count == 0 || !CheckObj.Instance.gameObject.activeInHierarchy)
        {
            Console.WriteLine("no triangle is shown");
            return false;
        }
        // The starting pose is the centre of the search and is restored if nothing fits.
        Vector3 from = View.localEulerAngles;
        const float step = 0.25f;
        // Ring r tries the poses whose larger offset in pitch or yaw is exactly r steps of 0.25°,
        // so nearer poses come first. Ring 0 is the start pose, ring 1 adds 8 poses, and 240 rings
        // reach ±60°, up to 481 × 481 = 231,361 poses in all.
        for (int ring = 0; ring <= 60 / step; ring++)
        {
            for (int i = -ring; i <= ring; i++)
            {
                for (int j = -ring; j <= ring; j++)
                {
                    // Points inside the ring were tried in an earlier ring.
                    if (Math.Max(Math.Abs(i), Math.Abs(j)) != ring)
                    {
                        continue;
                    }
                    Turn(from.x + i * step, from.y + j * step);
                    // The positions are read again at each pose because the triangle turns with
                    // the camera.
                    if (GameUtility.CheckHasCover(frame, CheckObj.Instance.objList.Select(o => o.transform.position).ToList(), 0.01f))
                    {
                        // The view stays at the pose that fits.
                        Console.WriteLine(string.Format("aligned: pitch {0:F2} yaw {1:F2}", View.localEulerAngles.x, View.localEulerAngles.y));
                        return true;
                    }
                }
            }
        }
        Turn(from.x, from.y);
        Console.WriteLine("no pose fits the triangle over the stars");
        return false;
    }

    public static void Tap()
    {
        // Each tap is followed by one frame, so it takes 1/30 s of game time.
        Engine.Tap();
        Engine.Step(FrameTime);
    }

    // Does what the button's OnClick would, if the button is shown.
    public static void Click(string button)
    {
        // An unknown button word and a button object that is not active both give null.
        GameObject shown = buttons.ContainsKey(button) ? GameObject.Find(buttons[button]) : null;
        if (shown == null)
        {
            Console.WriteLine("no " + button + " button is shown");
            return;
        }
        GameManager game = GameManager.Instance;
        // The Purchaser is looked up on every click, including clicks on buttons that never use
        // it.
        Purchaser purchaser = GameObject.Find("Purchaser").GetComponent<Purchaser>();
        switch (button)
        {
            case "next-step": game.SkipCurStep(); break;
            case "unlock": game.ShowAllStar(); break;
            case "edit": game.ClickEnterEditMode(); break;
            case "remove-ads": purchaser.BuyNonConsumable(); break;
            case "restore": purchaser.RestorePurchases(); break;
            case "exit-edit":
                // The count is read before the labels are saved and edit mode is left.
                Console.WriteLine("labels changed: " + game.GetChangeStringCount());
                game.SaveAllCustomString();
                game.ExitEditMode();
                break;
        }
    }

    // Types into constellation n's label, if it is shown and enabled.
    public static void Label(int n, string text)
    {
        // n counts from 1 over the children of Labels in creation order. 0 or a number past the
        // last child gives null through ElementAtOrDefault.
        Transform label = GameObject.Find("Labels").transform.Cast<Transform>().ElementAtOrDefault(n - 1);
        InputField field = label == null ? null : label.GetComponent<InputField>();
        if (field == null || !field.gameObject.activeInHierarchy || !field.enabled)
        {
            Console.WriteLine("label " + n + " can't be edited now");
            return;
        }
        field.text = text;
    }

    // Prints what the player would see.
    public static void Show()
    {
        GameManager game = GameManager.Instance;
        Console.WriteLine(string.Format("-- {0:F1} s, view pitch {1:F2} yaw {2:F2}", Time.time, View.localEulerAngles.x, View.localEulerAngles.y));
        GameObject splashObj = GameObject.Find("OpenScreen");
        OpenScreen splash = splashObj == null ? null : splashObj.GetComponent<OpenScreen>();
        // The splash counts as gone once no active object named OpenScreen is found.
        Console.WriteLine(splash == null ? "splash: gone" : string.Format("splash: image a={0:F2}, \"{1}\" and \"{2}\" a={3:F2}", splash.image.color.a, splash.title.text, splash.content.text, splash.title.color.a));
        if (AtTitle)
        {
            Transform start = StartGame.Instance.transform;
            Console.WriteLine(string.Format("title: start button scale {0:F1} alpha {1:F2}, logo alpha {2:F2}, explosion {3}", start.localScale.x,
                start.GetComponent<Renderer>().material.color.a, start.parent.Find("logo").GetComponent<Renderer>().material.color.a, Shown(start.parent.Find("start_explode"))));
        }
        else
        {
            BaseGameFrame frame = CurrentFrame;
            Console.WriteLine(string.Format("play: constellation {0}/{1} {2}, finished {3}", game.curFrameIndex + 1, game.baseGameFrameList.Count, frame.name, game.curFinishCount));
            List<BallFunction> stars = frame.ballFunctionList.Where(b => b.gameObject.activeInHierarchy).ToList();
            // A star counts as lit when its material is exactly yellow, the colour
            // BallFunction.ActiveStar sets.
            Console.WriteLine(string.Format("stars: {0} shown, {1} lit, {2} lines", stars.Count, stars.Count(b => b.GetComponent<Renderer>().material.color.Equals(Color.yellow)), frame.lineList.Count(l => l.activeInHierarchy)));
        }
        CheckObj triangle = CheckObj.Instance;
        // Null entries are skipped, and the reported alpha is that of the first visible line, or 0
        // when none is visible.
        List<LineRenderGradient> triangleLines = triangle.lineRendererList.Where(l => l != null && l.gameObject.activeInHierarchy).ToList();
        Console.WriteLine(!triangle.gameObject.activeInHierarchy ? "triangle: hidden" : string.Format("triangle: {0} stars, {1} lines, alpha {2:F2}, fits checked: {3}",
            triangle.objList.Count, triangleLines.Count, triangleLines.Count == 0 ? 0 : triangleLines[0].GetComponent<Renderer>().material.color.a, BallFunction.enable ? "yes" : "no"));
        // A frame's picture is listed only while its staticObjBase exists and is active.
        foreach (BaseGameFrame frame in game.baseGameFrameList.Where(f => f.staticObjBase != null && f.staticObjBase.activeInHierarchy))
        {
            Console.WriteLine(string.Format("picture: {0} a={1:F2}", frame.name, frame.staticObjBase.GetComponentInChildren<Renderer>().material.color.a));
        }
        // Every child of Labels is assumed to carry an InputField, and only active ones are
        // printed.
        foreach (InputField label in GameObject.Find("Labels").transform.Cast<Transform>().Select(t => t.GetComponent<InputField>()).Where(l => l.gameObject.activeInHierarchy))
        {
            Console.WriteLine(string.Format("label: {0} \"{1}\" a={2:F2}{3}", label.name, label.text, label.textComponent.color.a,
                label.enabled ? ", editable, placeholder \"" + ((Text)label.placeholder).text + "\"" : ""));
        }
        Console.WriteLine("restart button: " + Shown(Restart.Instance.transform));
        Console.WriteLine(string.Format("record button: scale {0:F0}; gaze input {1}, gaze ray {2}", GameObject.Find("Record").transform.localScale.x,
            CameraMiddleInputManager.Instance.enabled ? "on" : "off", Shown(InputRayObj.Instance.transform)));
        // Only buttons whose objects are active are listed, with line breaks in their text
        // flattened to spaces.
        Console.WriteLine("buttons: " + string.Join(" | ", buttons.Values.Select(GameObject.Find).Where(b => b != null).Select(b => b.GetComponent<Text>().text.Replace("\n", " "))));
    }

    static string Shown(Transform transform)
    {
        // Reports the local scale only while the object is active in the hierarchy.
        return transform.gameObject.activeInHierarchy ? "shown, scale " + transform.localScale : "hidden";
    }
}
