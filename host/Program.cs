// Does Unity's part: sets the save folder, creates the first scene's object with AppLoader and runs frames in real
// time (about 60 a second). Between frames it reads the player's commands from standard input (see README.md).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Runs the game without a window: a background thread queues the player's command lines, and the
// main loop handles them between frames at about 60 frames a second. A command is only taken when
// no key press is in progress and any "wait" has run out. When input ends, the queue is empty and
// the last wait has passed, the game quits, then the engine shuts down.
Console.OutputEncoding = Encoding.UTF8;
Application.persistentDataPath = args.Length > 0 ? args[0] : "save";

var commands = new BlockingCollection<string>();
// ReadLine blocks, so reading runs on its own thread to keep frames going; CompleteAdding at end
// of input lets the loop see that no more commands will come.
new Thread(() =>
{
    string line;
    while ((line = Console.In.ReadLine()) != null) commands.Add(line.Trim());
    commands.CompleteAdding();
}) { IsBackground = true }.Start();

new GameObject("AppLoader").AddComponent<SydaTia.Game.AppLoader>();

var clock = Stopwatch.StartNew();
double waitUntil = 0, nextFrame = 0;
bool paused = false;
int keyFrames = 0;   // a key line's two frames: the key down, then up
while (!Application.quitRequested)
{
    while (keyFrames == 0 && clock.Elapsed.TotalSeconds >= waitUntil && commands.TryTake(out var command))
    {
        var parts = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts.Length > 0 ? parts[0] : "")
        {
            case "": break;
            case "click": Click(arg); break;
            case "key":
                // The key stays down for one frame and up for the next; no further command is read
                // until both frames have run.
                if (Enum.TryParse<KeyCode>(arg, out var key)) { Input.PressKey(key); keyFrames = 2; }
                else Console.WriteLine("host: no key " + arg);
                break;
            case "pause": paused = true; EngineLoop.SendApplicationPause(true); break;
            case "resume": paused = false; EngineLoop.SendApplicationPause(false); break;
            // For example, "wait 1.5" holds back later commands for 1.5 s of clock time while
            // frames keep running.
            case "wait": waitUntil = clock.Elapsed.TotalSeconds + double.Parse(arg, CultureInfo.InvariantCulture); break;
            case "show": Show(); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("host: unknown command " + command); break;
        }
        if (Application.quitRequested) break;
    }
    // IsCompleted is true only after input has ended and every queued command has been taken.
    if (!Application.quitRequested && keyFrames == 0 && commands.IsCompleted && clock.Elapsed.TotalSeconds >= waitUntil) Application.Quit();
    // A paused game runs no frames, so the key press is held until "resume".
    if (!paused && keyFrames > 0) keyFrames--;
    if (!paused) EngineLoop.Frame();
    nextFrame += 1.0 / 60;
    double sleep = nextFrame - clock.Elapsed.TotalSeconds;
    // When a frame runs late, the schedule restarts from now instead of running extra frames to
    // catch up.
    if (sleep > 0) Thread.Sleep(TimeSpan.FromSeconds(sleep));
    else nextFrame = clock.Elapsed.TotalSeconds;
}
EngineLoop.Quit();
Console.Out.Flush();

// Builds the path from the root down, for example "UIRoot/Main/Play".
static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

// Presses the active object whose hierarchy path ends with the given path, as a finger would.
static void Click(string path)
{
    // GetComponentsInChildren skips inactive objects by default. The "/" before the suffix stops
    // "Play" from matching "Replay", and when several objects match, the last one in hierarchy
    // order wins.
    var target = SceneManager.GetActiveScene().GetRootGameObjects()
        .SelectMany(r => r.GetComponentsInChildren<Transform>())
        .LastOrDefault(t => PathOf(t) == path || PathOf(t).EndsWith("/" + path));
    if (target == null) { Console.WriteLine("host: no active object " + path); return; }
    var data = new PointerEventData { pointerEnter = target.gameObject };
    // Down, up, then click, in the order a real tap sends them.
    ExecuteEvents.Execute(target.gameObject, data, ExecuteEvents.pointerDownHandler);
    ExecuteEvents.Execute(target.gameObject, data, ExecuteEvents.pointerUpHandler);
    ExecuteEvents.Execute(target.gameObject, data, ExecuteEvents.pointerClickHandler);
}

// Prints every active object under the UI root with its path, texts, buttons and toggles.
static void Show()
{
    var roots = SceneManager.GetActiveScene().GetRootGameObjects();
    var ui = roots.Where(r => r.name == "UIRoot").ToArray();
    Console.WriteLine("--- show ---");
    // Without a root named UIRoot, every root object is printed.
    foreach (var root in ui.Length > 0 ? ui : roots)
        foreach (var t in root.GetComponentsInChildren<Transform>())
        {
            var line = new StringBuilder(PathOf(t));
            var text = t.GetComponents<Text>().FirstOrDefault();
            if (text != null) line.Append(" \"").Append(text.text).Append('"');
            var button = t.GetComponents<Button>().FirstOrDefault();
            if (button != null) line.Append(button.interactable && button.enabled ? " [Button]" : " [Button, not interactable]");
            var image = t.GetComponents<Image>().FirstOrDefault();
            // The sprite name is printed only for buttons.
            if (button != null && image != null && image.sprite != null) line.Append(" (sprite ").Append(image.sprite.name).Append(')');
            var toggle = t.GetComponents<Toggle>().FirstOrDefault();
            if (toggle != null) line.Append(toggle.isOn ? " [Toggle on]" : " [Toggle off]");
            Console.WriteLine(line);
        }
    Console.WriteLine("--- end ---");
}
