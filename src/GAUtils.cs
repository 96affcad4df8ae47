/*
 * Wraps Firebase Analytics behind one lazily created shared instance. Init checks Firebase
 * dependencies, repairs them asynchronously when they are missing, and only then turns collection
 * on. Each Event method builds ArrayLists of level, world or tip parameters, merges them in a
 * fixed order, converts them to a Parameter array and logs one named event. The control mode is
 * read from stored player preferences each time level parameters are built.
 */
using System.Collections;
using Firebase;
using Firebase.Analytics;
using UnityEngine;
public class GAUtils
{
    private static GAUtils singleton;
    /// <summary>
    /// Starts as not available, so it never reads as Available before Init has checked.
    /// </summary>
    private Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

    public GAUtils()
    {
    }

    public static GAUtils GetInstance()
    {
        if (singleton == null)
            singleton = new GAUtils();
        return singleton;
    }

    public void Init()
    {
        dependencyStatus = FirebaseApp.CheckDependencies();
        if (dependencyStatus != DependencyStatus.Available)
        {
            // The continuation runs after the repair finishes. It checks the status again instead
            // of trusting the task, and enables collection only if the status is now Available;
            // otherwise it only logs an error.
            FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
            {
                dependencyStatus = FirebaseApp.CheckDependencies();
                if (dependencyStatus == Firebase.DependencyStatus.Available)
                {
                    InitializeFirebase();
                }
                else
                {
                    Debug.LogError(
                        "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
        else
        {
            InitializeFirebase();
        }
    }

    void InitializeFirebase()
    {
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
    }

    public void Event(string name)
    {
        FirebaseAnalytics.LogEvent(name);
    }

    public void EventLevelStarted(Level level, World world)
    {
        ArrayList paramsList = GetLevelParams(level);
        // Level parameters come first, then world_number and world_name are appended after them.
        paramsList.AddRange(GetWorldParams(world));
        // ToArray with typeof(Parameter) builds a typed array, so the cast yields the Parameter[]
        // that LogEvent takes.
        FirebaseAnalytics.LogEvent("level_started", paramsList.ToArray(typeof(Parameter)) as Parameter[]);
    }

    public void EventLevelFinished(Level level, int nbStars, World world)
    {
        ArrayList paramsList = GetLevelParams(level);
        // The star count sits between the level and world parameters.
        paramsList.Add(new Parameter("level_nb_stars", nbStars));
        paramsList.AddRange(GetWorldParams(world));
        FirebaseAnalytics.LogEvent("level_finished", paramsList.ToArray(typeof(Parameter)) as Parameter[]);
    }

    public void EventLevelGameOver(Level level, World world)
    {
        ArrayList paramsList = GetLevelParams(level);
        paramsList.AddRange(GetWorldParams(world));
        FirebaseAnalytics.LogEvent("level_game_over", paramsList.ToArray(typeof(Parameter)) as Parameter[]);
    }

    public void EventWorldClicked(World world)
    {
        ArrayList paramsList = GetWorldParams(world);
        FirebaseAnalytics.LogEvent("world_clicked", paramsList.ToArray(typeof(Parameter)) as Parameter[]);
    }

    public void EventTutorialShowed(Tip tip)
    {
        ArrayList paramsList = GetTipParams(tip);
        FirebaseAnalytics.LogEvent("tutorial_showed", paramsList.ToArray(typeof(Parameter)) as Parameter[]);
        // A second event carries the tip number in its name, so tip 3 logs "tutorial_3_showed" in
        // addition to the shared event.
        FirebaseAnalytics.LogEvent("tutorial_" + tip.number + "_showed");
    }

    public void EventAdFailedToLoad(string message)
    {
        ArrayList paramsList = new ArrayList();
        // A null message leaves the list empty, so the event is logged with no parameters.
        if (message != null)
        {
            paramsList.Add(new Parameter("message", message));
        }

        FirebaseAnalytics.LogEvent("ad_failed_to_load", paramsList.ToArray(typeof(Parameter)) as Parameter[]);
    }

    private ArrayList GetLevelParams(Level level)
    {
        return new ArrayList()
        {
            new Parameter("level_number", level.number),
            new Parameter("level_name", level.name),
            new Parameter("level_scene_name", level.sceneName),
            new Parameter("gameplay", GetStringGamePlay()),
        };
    }

    private ArrayList GetWorldParams(World world)
    {
        return new ArrayList()
        {
            new Parameter("world_number", world.number),
            new Parameter("world_name", world.name),
        };
    }

    private ArrayList GetTipParams(Tip tip)
    {
        return new ArrayList()
        {
            new Parameter("tip_number", tip.number),
            new Parameter("tip_title", tip.title)
        };
    }
    
    private string GetStringGamePlay()
    {
        // Any stored gameplay value other than GAMEPLAY_SENSOR is reported as "touch".
        return BallPlayerPrefs.GetInstance().GetGameplay() == Config.GAMEPLAY_SENSOR ? "sensor" : "touch";
    }
}
