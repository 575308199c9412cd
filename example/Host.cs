// 宿主（the host's part）：Unity加载场景、运行帧循环、接收点击，这里只做这些。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using PELDENOR;
using PELDENOR.GameFacde;

/// <summary>
/// 场景、预制体、帧循环和输入命令
/// </summary>
public static class Host
{
    /// <summary>
    /// Set by Build and cleared by Quit; Main stops reading commands once it is false.
    /// </summary>
    public static bool running;
    /// <summary>
    /// Behaviours that have already been sent Awake and Start; Build clears it so the rebuilt
    /// scene's components count as new again.
    /// </summary>
    private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

    /// <summary>
    /// Hooks Quit to Application.quitting, so a call to Application.Quit from game code also sends
    /// OnApplicationQuit and ends the Main loop.
    /// </summary>
    static Host()
    {
        Application.quitting += Quit;
    }

    /// <summary>
    /// Runs one command per standard input line after building; at end of input Quit still runs, so
    /// components get OnApplicationQuit either way.
    /// </summary>
    public static void Main()
    {
        Build();
        string line;
        while (running && (line = Console.ReadLine()) != null)
        {
            Line(line);
        }
        if (running)
        {
            Quit();
        }
    }

    /// <summary>
    /// 先销毁上一个场景，再搭建场景和预制体
    /// </summary>
    public static void Build()
    {
        // Includes inactive objects, so the hidden templates of an earlier Build go too; Prefab
        // later overwrites their Resources entries by path.
        foreach (Transform old in UnityEngine.Object.FindObjectsOfType<Transform>(true))
        {
            UnityEngine.Object.Destroy(old.gameObject);
        }
        started.Clear();
        running = true;
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Main").AddComponent<Facde>();
        GameObject pool = new GameObject("Base");
        pool.AddComponent<PrefabsPool>();
        new GameObject("EventTest").AddComponent<EventTest>().obj = pool;

        // The drone template gets a child "2" with a Renderer and a grandchild "colorLight" with a
        // Light, the path the show command reads colours from.
        GameObject drone = Prefab("Prefabs/c06");
        GameObject body = drone.AddNewChild(null, "2");
        body.AddComponent<Renderer>();
        body.AddNewChild(null, "colorLight").AddComponent<Light>();
        UWAEntity entity = drone.AddComponent<UWAEntity>();
        entity.IdText = drone.AddNewChild(null, "IdText").AddComponent<TextMesh>();
        entity.IdTextMesh = entity.IdText.transform;
        Prefab("Prefabs/Info");

        // The buttons are named Connect, Reader and Quit, the names the click command looks up
        // once an active copy of this panel exists.
        GameObject startPanel = Prefab("UIPanel/StartPanel");
        startPanel.AddComponent<CanvasGroup>();
        StartPanelLogic start = startPanel.AddComponent<StartPanelLogic>();
        start.ConnectButton = startPanel.AddNewChild(null, "Connect").AddComponent<Button>();
        start.ReaderButton = startPanel.AddNewChild(null, "Reader").AddComponent<Button>();
        start.QuitButton = startPanel.AddNewChild(null, "Quit").AddComponent<Button>();

        GameObject playBackPanel = Prefab("UIPanel/PlayBackPanel");
        playBackPanel.AddComponent<CanvasGroup>();
        PlayBackPanelLogic playBack = playBackPanel.AddComponent<PlayBackPanelLogic>();
        playBack.PlayBackButton = playBackPanel.AddNewChild(null, "PlayBack").AddComponent<Button>();
        playBack.ProgressScrollbar = playBackPanel.AddNewChild(null, "Progress").AddComponent<Scrollbar>();
    }

    /// <summary>
    /// Names the template after the last path segment, e.g. "UIPanel/StartPanel" gives
    /// "StartPanel"; it stays inactive so Frame and Find skip it, and Instantiate copies start
    /// inactive as well.
    /// </summary>
    private static GameObject Prefab(string path)
    {
        GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        prefab.SetActive(false);
        Resources.Add(path, prefab);
        return prefab;
    }

    /// <summary>
    /// 一帧：新组件先Awake再Start，然后FixedUpdate、Update、LateUpdate
    /// </summary>
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        // Only active objects are found, so a component on an inactive object gets Awake and Start
        // on the first frame its object is active.
        List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (started.Add(behaviour))
            {
                fresh.Add(behaviour);
            }
        }
        // Every new behaviour gets Awake before any gets Start, so Facde's static managers exist
        // before other Start methods run.
        Send(fresh, "Awake");
        Send(fresh, "Start");
        // Queried again after Start, so active components created during Awake or Start also get
        // this frame's updates, and their own Awake and Start come next frame.
        MonoBehaviour[] active = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>();
        Send(active, "FixedUpdate");
        Send(active, "Update");
        Send(active, "LateUpdate");
    }

    /// <summary>
    /// 调用类或其基类上的消息方法（公开或非公开）；异常同Unity一样只记录
    /// </summary>
    private static void Send(IEnumerable<MonoBehaviour> behaviours, string message)
    {
        foreach (MonoBehaviour behaviour in behaviours)
        {
            // DeclaredOnly plus the break means only the most derived parameterless declaration
            // runs; a base class's method of the same name is not also called.
            for (Type type = behaviour.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(behaviour, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        // The invoked method's exception arrives wrapped; only its inner exception
                        // is logged, and the remaining behaviours still get the message.
                        Debug.Log(e.InnerException);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 输入命令：run S、click NAME、drag NAME V、show、quit
    /// </summary>
    public static void Line(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length > 0 ? words[0] : "")
        {
            case "run":
                // Seconds become frames of 0.1 s, rounded: "run 2.5" runs 25 frames, "run 0.04"
                // runs none.
                for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 10); i > 0; i--)
                {
                    Frame(0.1f);
                }
                break;
            case "click":
                Find<Button>(words[1])?.onClick.Invoke();
                break;
            case "drag":
                Scrollbar bar = Find<Scrollbar>(words[1]);
                if (bar != null)
                {
                    // Setting value fires the scrollbar's onValueChanged, which reaches
                    // PlayBackProdurce.ScrollbarPlayBack once the playback panel has been
                    // initialised.
                    bar.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                }
                break;
            case "show":
                foreach (UWAEntity uwa in UnityEngine.Object.FindObjectsOfType<UWAEntity>())
                {
                    Console.WriteLine("{0} {1} {2}", uwa.id, uwa.transform.position, uwa.transform.Find("2").Find("colorLight").GetComponent<Light>().color);
                }
                break;
            case "quit":
                Quit();
                break;
        }
    }

    /// <summary>
    /// 名为name的活动物体上的组件；上方有CanvasGroup不接收射线时为null
    /// </summary>
    private static T Find<T>(string name) where T : Component
    {
        // Only the first active component with the name is checked: if a CanvasGroup with
        // blocksRaycasts off sits on it or any ancestor, null comes back without trying later
        // matches.
        foreach (T component in UnityEngine.Object.FindObjectsOfType<T>())
        {
            if (component.name != name)
            {
                continue;
            }
            for (Transform t = component.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts)
                {
                    return null;
                }
            }
            return component;
        }
        return null;
    }

    /// <summary>
    /// 每个组件的OnApplicationQuit，然后结束
    /// </summary>
    private static void Quit()
    {
        // running is cleared first so Main's loop ends; inactive objects get the quit message too.
        running = false;
        Send(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(true), "OnApplicationQuit");
    }
}
