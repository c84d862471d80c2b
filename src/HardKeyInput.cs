/*
 * A single MonoBehaviour polls the Escape and Menu keys every frame and, on the frame a key goes
 * from up to down, runs only the most recently added handler for that key. Until some instance
 * wakes, the static instance is a NullHardKeyInput whose methods do nothing, so callers can add or
 * remove handlers through it at any time. The first HardKeyInput to run Awake replaces that
 * placeholder and creates the handler lists. Handlers are kept once each and removed by delegate
 * equality, so the lists behave like stacks where the newest handler wins.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Logger = ValleRia.Logging.Logger;

public class NOOPHardKeyInput : IHardKeyInput {

    public NOOPHardKeyInput() {
    }

    public void RemoveBackHandler(Action _action) {
        // NOOP
    }

    public void RemoveMenuHandler(Action _action) {
        // NOOP
    }

    public void AddBackHandler(Action _action) {
        // NOOP
    }

    public void AddMenuHandler(Action _action) {
        // NOOP
    }

    public List<System.Action> OnBack {
        get { return null; }
    }

    public List<System.Action> OnMenu {
        get { return null; }
    }

    public void SetOnBack(List<Action> _onBack) {
        // NOOP
    }

    public void SetOnMenu(List<Action> _onMenu) {
        // NOOP
    }
}

/// <summary>
/// Awake tests for this type to tell that no real instance has been installed yet.
/// </summary>
public class NullHardKeyInput : NOOPHardKeyInput { }

public class HardKeyInput : MonoBehaviour, IHardKeyInput {

    /// <summary>
    /// Starts as the do-nothing placeholder, so calls made through instance before any Awake are
    /// silently ignored.
    /// </summary>
    private static IHardKeyInput _instance = new NullHardKeyInput();

    public static IHardKeyInput instance {
        get {
            return _instance;
        }
    }

    /**
    * Handlers for the events when user click on back or menu button.
    */
    private List<System.Action> onBack;
    private List<System.Action> onMenu;

    private bool backBtnPressed;
    private bool menuBtnPressed;
    private bool deltaBack;
    private bool deltaMenu;

    public List<System.Action> OnBack {
        get { return onBack; }
    }

    public void SetOnBack(List<Action> _onBack) {
        this.onBack = _onBack;
    }

    public List<System.Action> OnMenu {
        get { return onMenu; }
    }

    public void SetOnMenu(List<Action> _onMenu) {
        this.onMenu = _onMenu;
    }

    /// <summary>
    /// Only the first instance swaps itself in and allocates the lists; any later one destroys its
    /// own component, so a single set of handlers is polled.
    /// </summary>
    void Awake() {
        if (_instance is NullHardKeyInput) {
            _instance = CreateInstance();
            onBack = new List<System.Action>(3);
            onMenu = new List<System.Action>(3);
        }
        else {
            Destroy(this);
        }
    }

    private IHardKeyInput CreateInstance() {
        return this;
    }

    /// <summary>
    /// Only the last handler runs, so a newer handler hides older ones until it is removed; an
    /// empty list runs nothing and returns null.
    /// </summary>
    private Action ProcessEvent(List<System.Action> _actions) {
        if (_actions.Count > 0) {
            var action = _actions[_actions.Count - 1];
            Logger.Debug("Executing action for hardware key, on target: <b>" + action.Target + "</b>");
            action();
            return action;
        }
        return null;
    }
    /// <summary>
    /// deltaBack and deltaMenu keep the previous frame's state; saving them after the checks makes
    /// each press fire once. If both keys go down in the same frame, only Back is handled.
    /// </summary>
    void Update() {
        if (ShouldUpdate) {
            backBtnPressed = Input.GetKey(KeyCode.Escape);
            menuBtnPressed = Input.GetKey(KeyCode.Menu);

            if (GetBackButtonDown()) {
                ZENLALIA.ZENLALIAAnalytics.instance.HardwareBackKeyPressed();
                ProcessEvent(onBack);
            }
            else if (GetMenuButtonDown()) {
                ZENLALIA.ZENLALIAAnalytics.instance.HardwareMenuKeyPressed();
                ProcessEvent(onMenu);
            }

            deltaBack = backBtnPressed;
            deltaMenu = menuBtnPressed;
        }
    }

    private bool ShouldUpdate {
        get {
            return true;
        }
    }

    /*
     * Check for event on back button pressed, this method is called everytime the back button is clicked
     */
    public bool GetBackButtonDown() {
        // Rising edge, e.g. previous false and current true gives true; on the next frame, with
        // the key still held, both are true and it gives false.
        return (deltaBack != backBtnPressed && backBtnPressed == true);
    }

    /*
    * Check for event on menu button pressed, this method is called everytime the menu button is clicked
    */
    public bool GetMenuButtonDown() {
        return (deltaMenu != menuBtnPressed && menuBtnPressed == true);
    }

    /*
     * Remove a back button handler
     */
    public void RemoveBackHandler(Action _action) {
        // Removes only the first matching entry; delegates compare by target and method, so
        // passing the same bound method again matches the one that was added.
        if (onBack.Count > 0) {
            int idx = -1;
            for (int i = 0; i < onBack.Count; i++) {
                var obj = onBack[i];
                if (obj == _action) {
                    idx = i;
                    break;
                }
            }
            if (idx > -1) {
                onBack.RemoveAt(idx);
            }
        }
    }

    public void RemoveMenuHandler(Action _action) {
        if (onMenu.Count > 0) {
            int idx = -1;
            for (int i = 0; i < onMenu.Count; i++) {
                var obj = onMenu[i];
                if (obj == _action) {
                    idx = i;
                    break;
                }
            }
            if (idx > -1) {
                onMenu.RemoveAt(idx);
            }
        }
    }

    /// <summary>
    /// A handler already in the list is not added again and keeps its place, so re-adding it does
    /// not move it to the top.
    /// </summary>
    public void AddBackHandler(Action _action) {
        int idx = -1;
        for (int i = 0; i < onBack.Count; i++) {
            var obj = onBack[i];
            if (obj == _action) {
                idx = i;
                break;
            }
        }
        if (idx == -1) {
            onBack.Add(_action);
        }
    }

    public void AddMenuHandler(Action _action) {
        int idx = -1;
        for (int i = 0; i < onMenu.Count; i++) {
            var obj = onMenu[i];
            if (obj == _action) {
                idx = i;
                break;
            }
        }
        if (idx == -1) {
            onMenu.Add(_action);
        }
    }

    public List<System.Action> CurrentOnBackHandlers() {
        return null;
    }

    public List<System.Action> CurrentOnMenuHandlers() {
        return null;
    }
}
