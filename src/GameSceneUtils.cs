using System;
using UnityEngine;
using ValleRia.Actions;
using ZENLALIA.Flow;

/// <summary>
/// Shows a game-over message (time out, wrong answer) over a game scene.
/// </summary>
public static class GameSceneUtils
{
    /// <summary>
    /// How long a game-over message stays before its callback runs, unless the caller says.
    /// </summary>
    private static readonly TimeSpan DEFAULT_MSG_DURATION = TimeSpan.FromSeconds(2);

    public static void ShowGameOverMsg(GameObject _parent, GameObject _msgPrefab, Action _callback)
    {
        ShowGameOverMsg(_parent, _msgPrefab, _callback, DEFAULT_MSG_DURATION);
    }

    /// <summary>
    /// Adds the message as a child of _parent and runs _callback once _duration has passed.
    /// </summary>
    public static void ShowGameOverMsg(GameObject _parent, GameObject _msgPrefab, Action _callback, TimeSpan _duration)
    {
        NGUITools.AddChild(_parent, _msgPrefab);

        new SequencialCompositeAction(new IAction[]
        {
            ActionFactory.CreateDelay(_duration),
            new DelegateAction(_callback)
        }).Execute();
    }
}
