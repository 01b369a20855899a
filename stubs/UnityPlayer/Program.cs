// Stand-in for the Unity player: starts the game in IntroScene and plays it from typed commands
// (frames, wait, drag, key escape, click, type, pause, resume, show, quit), one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace UnityPlayer
{
    /// <summary>
    /// Plays the game from typed commands, one a line: Main calls Start, which builds the first
    /// scene and steps frames until GameScene is active (giving up after 1200 frames) and then 60
    /// more, and it keeps reading lines until quit is requested or input ends. Run takes the first
    /// word as the command and the rest as its arguments, then advances the engine loop as the
    /// command needs. A command that throws has its message (or its inner exception's) printed, and
    /// the loop goes on. Show walks the active hierarchy by path and prints game state, widget
    /// values, GUI texts and audio.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            Start();
            while (!EngineLoop.QuitRequested)
            {
                Console.Write("> ");
                string line = Console.ReadLine();
                if (line == null)
                {
                    Application.Quit();
                    break;
                }
                try
                {
                    Run(line.Trim());
                }
                catch (Exception e)
                {
                    // as Unity logs a failing handler and goes on
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
            }
            return 0;
        }

        /// <summary> Starts the game and runs IntroScene's work: until it has handed on to GameScene, and a second more. </summary>
        public static void Start()
        {
            cSceneBuilder.Start();
            for (int i = 0; i < 60 * 20 && SceneManager.GetActiveScene().name != "GameScene"; i++)
                EngineLoop.Frame();
            Frames(60);
        }

        public static void Frames(int inCount)
        {
            for (int i = 0; i < inCount && !EngineLoop.QuitRequested; i++)
                EngineLoop.Frame();
        }

        private static float Number(string inText) => float.Parse(inText, CultureInfo.InvariantCulture);

        /// <summary> Runs one typed command. </summary>
        public static void Run(string inLine)
        {
            string[] words = inLine.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string argument = words.Length > 1 ? words[1] : string.Empty;
            string[] args = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.Length == 0 ? string.Empty : words[0])
            {
                case "": break;
                case "frames": Frames((int)Number(args[0])); break;
                // Seconds are turned into frames at 60 a second, rounded, so "wait 1.5" runs 90
                // frames.
                case "wait": Frames((int)Math.Round(Number(args[0]) * 60)); break;
                case "drag": Drag(new Vector2(Number(args[0]), Number(args[1])), new Vector2(Number(args[2]), Number(args[3]))); break;
                case "key" when argument == "escape": Input.PressKey(KeyCode.Escape); Frames(1); break;
                case "click": Click(args[0], args.Length > 1 ? (int)Number(args[1]) : 1); Frames(1); break;
                case "type": Active<UIInput>().First().value = argument; break;
                case "pause": EngineLoop.Broadcast("OnApplicationPause", true); break;
                case "resume": EngineLoop.Broadcast("OnApplicationPause", false); break;
                case "show": Console.Write(Show()); break;
                case "quit": Application.Quit(); break;
                default: Console.WriteLine("unknown command: " + inLine); break;
            }
        }

        /// <summary> One finger touches at the start, moves to the end over a few frames and lifts. </summary>
        public static void Drag(Vector2 inFrom, Vector2 inTo)
        {
            // A drag takes seven frames: one Began, four Moved, one Ended and one with no touch.
            const int STEPS = 4;
            Input.SetTouches(new Touch { position = inFrom, phase = TouchPhase.Began });
            Frames(1);
            for (int i = 1; i <= STEPS; i++)
            {
                Input.SetTouches(new Touch { position = inFrom + (inTo - inFrom) * ((float)i / STEPS), phase = TouchPhase.Moved });
                Frames(1);
            }
            Input.SetTouches(new Touch { position = inTo, phase = TouchPhase.Ended });
            Frames(1);
            Input.SetTouches();
            Frames(1);
        }

        private static T[] Active<T>() where T : Object => Object.FindObjectsOfType<T>();

        /// <summary> What an NGUI button does: calls the public method on the n-th active component of the type. </summary>
        public static void Click(string inTarget, int inIndex)
        {
            int dot = inTarget.LastIndexOf('.');
            string typeName = inTarget.Substring(0, dot), methodName = inTarget.Substring(dot + 1);
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null)
                ?? throw new ArgumentException("no type " + typeName);
            var targets = Object.FindObjectsOfType<Component>().Where(type.IsInstanceOfType).ToArray();
            if (inIndex < 1 || inIndex > targets.Length)
                throw new ArgumentException($"no active {typeName} number {inIndex} ({targets.Length} active)");
            var method = type.GetMethod(methodName, Type.EmptyTypes) ?? throw new ArgumentException("no public method " + inTarget);
            method.Invoke(targets[inIndex - 1], null);
        }

        /// <summary> The screen: the game's state, the active widgets, what audio plays. </summary>
        public static string Show()
        {
            var text = new StringBuilder();
            text.AppendLine($"state main={cMainManager.Instance.GetCurStateKey()} game={cGameManager.Instance.GetCurStateKey()} score={cInGameInfoData.GetScore()} " +
                $"gold={cUserInfoData.GetGold()} best={cUserInfoData.GetBestScore()} wave={cInGameInfoData.GetGameWave()}");
            foreach (var root in EngineLoop.RootObjects)
                ShowWidgets(root.transform, root.name, text);
            foreach (string shown in GUI.Shown)
                text.AppendLine("gui " + shown);
            text.AppendLine($"audio BGM={AudioController.GetCategory("BGM")?.Volume} SFX={AudioController.GetCategory("SFX")?.Volume}: " + string.Join(", ", AudioController.GetPlayingAudioIDs()));
            var snapshot = AudioController.GetCategory("BGM")?.GetAudioMixerGroup().audioMixer.ActiveSnapshot;
            text.AppendLine("snapshot " + (snapshot == null ? "none" : snapshot.name));
            return text.ToString();
        }

        private static void ShowWidgets(Transform inTransform, string inPath, StringBuilder outText)
        {
            if (!inTransform.gameObject.activeInHierarchy)
                return;
            foreach (var component in inTransform.GetComponents<Component>())
            {
                string value = component switch
                {
                    UILabel label when label.enabled => label.text,
                    UISprite sprite when sprite.enabled => $"{sprite.spriteName} {Colour(sprite.color)}",
                    UI2DSprite sprite when sprite.enabled => $"{sprite.sprite2D?.name ?? "-"} {Colour(sprite.color)}",
                    UIProgressBar bar => bar.value.ToString("0.00", CultureInfo.InvariantCulture),
                    UIInput input => input.value,
                    SpriteRenderer renderer when renderer.enabled => $"{renderer.sprite?.name ?? "-"} {Colour(renderer.color)}",
                    _ => null,
                };
                if (value != null)
                    outText.AppendLine($"{inPath} [{component.GetType().Name}] {value}");
            }
            foreach (Transform child in inTransform)
                ShowWidgets(child, inPath + "/" + child.name, outText);
        }

        private static string Colour(Color inColor) => "#" + ColorUtility.ToHtmlStringRGBA(inColor);
    }
}
