// Stand-in for UnityMainThreadDispatcher: Instance().Enqueue(action) runs the action on the main
// thread in the next frame (a thread-safe queue).
using System;
using System.Collections.Concurrent;
using UnityEngine;

public class UnityMainThreadDispatcher
{
    static readonly UnityMainThreadDispatcher instance = new UnityMainThreadDispatcher();
    readonly ConcurrentQueue<Action> actions = new ConcurrentQueue<Action>();

    UnityMainThreadDispatcher() => Engine.mainThreadStep += Run;

    public static UnityMainThreadDispatcher Instance() => instance;

    public void Enqueue(Action action) => actions.Enqueue(action);

    void Run()
    {
        for (int n = actions.Count; n > 0 && actions.TryDequeue(out Action action); n--) Engine.Guard(action);
    }
}
