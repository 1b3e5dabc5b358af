using System;
using System.Collections.Generic;

/// <summary>
/// The actions the back key runs, the latest added first.
/// </summary>
public class BackButtonController
{
    private readonly List<Action> _backActions = new List<Action>();

    public void OnAddBack(Action action)
    {
        _backActions.Add(action);
    }

    public void OnRemoveBack(Action action)
    {
        _backActions.Remove(action);
    }

    /// <summary>
    /// The back key: runs the latest action, if any.
    /// </summary>
    public void OnBack()
    {
        if (_backActions.Count > 0)
        {
            _backActions[_backActions.Count - 1]();
        }
    }
}
