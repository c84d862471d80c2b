using System;
using System.Collections.Generic;

/// <summary>
/// Handlers for the hardware back and menu keys. The most recently added handler runs.
/// </summary>
public interface IHardKeyInput
{
    void AddBackHandler(Action _action);
    void RemoveBackHandler(Action _action);
    void AddMenuHandler(Action _action);
    void RemoveMenuHandler(Action _action);

    List<Action> OnBack { get; }
    void SetOnBack(List<Action> _onBack);
}
