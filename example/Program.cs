// The start: does Unity's part for the game's scripts. Scene 0 holds the AdsManager object; scene 1
// and later hold the game: camera, snake, bars, sounds and the native ad panel.
// Arguments: field=value sets AdsTypeAndDefaultSetting's ids; Class.Method[:argument] calls that
// method on the class's object in the scene (or a static one), as a button press would; N runs N
// frames. After each step one line of state is printed.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Step needs a loaded scene whenever the method it calls is not static, as it looks for the target
/// object among the active ones.
/// </summary>
public static class Game
{
    /// <summary>
    /// Kept until Build runs for scene 0 inside LoadScene's sceneLoaded event; empty leaves every
    /// id unset.
    /// </summary>
    static string[] settings = new string[0];

    public static void Main(string[] args)
    {
        // Any argument holding '=' counts as a setting, so a step's argument must not contain one.
        Start(args.Where(a => a.Contains('=')).ToArray());
        // This first frame sends Start, so AdsTypeAndDefaultSetting starts the ad networks before
        // the first state line.
        Host.Frame();
        Console.WriteLine(State());
        foreach (string step in args.Where(a => !a.Contains('=')))
        {
            // A number runs that many frames; "0" or a negative count runs none.
            if (int.TryParse(step, out int frames))
            {
                Host.Frames(frames);
            }
            else
            {
                Console.WriteLine("> " + step);
                Step(step);
                // Lets callbacks queued with Host.NextFrame, such as a shown ad closing, run
                // before the state line.
                Host.Frame();
            }
            Console.WriteLine(State());
        }
    }

    // Loads scene 0 with the given field=value ids; later scenes are built as they load.
    public static void Start(params string[] fields)
    {
        settings = fields;
        // Subscribed before LoadScene, which raises sceneLoaded at once; calling Start twice would
        // build each later scene twice.
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene(0);
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        if (scene.buildIndex == 0)
        {
            GameObject manager = new GameObject("AdsManager");
            // Kept inactive so Awake runs only at SetActive(true), after the id fields are set, so
            // AdsTypeAndDefaultSetting can copy them into AdsManager.
            manager.SetActive(false);
            manager.AddComponent<AdsManager>();
            AdsTypeAndDefaultSetting ids = manager.AddComponent<AdsTypeAndDefaultSetting>();
            foreach (string field in settings)
            {
                // Only the first '=' splits: AdmobBannerId=a=b sets "a=b"; an unknown field name
                // makes GetField return null and SetValue throw.
                string[] pair = field.Split('=', 2);
                typeof(AdsTypeAndDefaultSetting).GetField(pair[0]).SetValue(ids, pair[1]);
            }
            manager.SetActive(true);
            return;
        }

        // Every scene from 1 on gets a fresh snake; its first child is the head whose y State
        // prints.
        GameObject snake = new GameObject("Snake") { tag = "SnakeManager" };
        snake.AddComponent<SnakeMovement>();
        new GameObject("Head").transform.SetParent(snake.transform);

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMovement>().SnakeContainer = snake.transform;

        foreach (int y in new[] { -5, 5, 15 })
        {
            GameObject bar = new GameObject("Bar");
            bar.transform.position = new Vector3(0, y, 0);
            bar.AddComponent<AutoDestroyBar>();
        }

        GameObject audio = new GameObject("Audio");
        audio.AddComponent<AudioSource>();
        AudioScript sounds = audio.AddComponent<AudioScript>();
        sounds.foodSound = new AudioClip("food");
        sounds.CollisonSound = new AudioClip("collision");

        GameObject panel = new GameObject("NativeAdPanel");
        // Inactive until every child is assigned, so NativeAdTest_Right's Awake sees them set.
        panel.SetActive(false);
        panel.AddComponent<CanvasRenderer>();
        panel.AddComponent<RectTransform>();
        NativeAdTest_Right nativeAd = panel.AddComponent<NativeAdTest_Right>();
        nativeAd.title = Child<Text>(panel, "Title");
        nativeAd.socialContext = Child<Text>(panel, "SocialContext");
        nativeAd.status = Child<Text>(panel, "Status");
        nativeAd.coverImage = Child<Image>(panel, "CoverImage");
        nativeAd.iconImage = Child<Image>(panel, "IconImage");
        nativeAd.callToAction = Child<Text>(panel, "CallToAction");
        nativeAd.callToActionButton = Child<Button>(panel, "CallToActionButton");
        panel.SetActive(true);
    }

    static T Child<T>(GameObject parent, string name) where T : Component, new()
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child.AddComponent<T>();
    }

    // Class.Method[:argument], as a button press would call it.
    public static void Step(string step)
    {
        string[] parts = step.Split(':', 2);
        int dot = parts[0].LastIndexOf('.');
        // The last dot splits class from method; with no dot LastIndexOf gives -1 and Substring
        // throws.
        string className = parts[0].Substring(0, dot), methodName = parts[0].Substring(dot + 1);
        // Matched by simple name across both assemblies; the first match wins.
        Type type = new[] { typeof(AdsManager).Assembly, typeof(Host).Assembly }
            .SelectMany(a => a.GetTypes()).First(t => t.Name == className);
        // Picks the overload by parameter count: none without ':', one with it.
        MethodInfo method = type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == parts.Length - 1);
        object target = method.IsStatic ? null : UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault();
        if (!method.IsStatic && target == null)
        {
            Console.WriteLine("No " + className + " in this scene");
            return;
        }
        // Converts the argument text to the parameter's type, e.g. "3" to 3 for an int.
        object[] args = parts.Length > 1 ? new[] { Convert.ChangeType(parts[1], method.GetParameters()[0].ParameterType) } : new object[0];
        method.Invoke(target, args);
    }

    /// <summary>
    /// Shows "-" for head and camera when the scene has none, as in scene 0.
    /// </summary>
    public static string State()
    {
        GameObject snake = GameObject.FindGameObjectWithTag("SnakeManager");
        Camera camera = Camera.main;
        return "scene " + SceneManager.GetActiveScene().buildIndex
            + " | head " + (snake ? snake.transform.GetChild(0).position.y.ToString("0.00") : "-")
            + " | camera " + (camera ? camera.transform.position.y.ToString("0.00") : "-")
            + " | bars " + UnityEngine.Object.FindObjectsOfType(typeof(AutoDestroyBar)).Length
            + " | time scale " + Time.timeScale + " | quit " + Application.hasQuit;
    }
}
