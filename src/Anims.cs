/*
 * Runs lists of actions on a Unity object one after another, stepped frame by frame from Update. A
 * static Perform call adds a new Anims component to the target's GameObject, records it in a
 * shared registry and starts the first action at once. Timed actions get a progress value from 0
 * toward 1 each frame and are then finished, while instant actions run and finish in one step.
 * Time left over when a timed action ends is carried into the next one. When the list runs out the
 * component either starts over or destroys itself, and OnDestroy drops it from the registry that
 * Cancel, CancelAndFinish and HasFinished check.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

public class Anims : MonoBehaviour {
  /// <summary>
  /// Registry of live animations, shared by all instances. Perform adds an entry, and OnDestroy or
  /// Unregistred removes it. CancelAnim only acts on entries in it, and HasFinished reports whether
  /// an entry is gone.
  /// </summary>
  static List<Anims> runningAnims = new List<Anims>(100);

  bool isPaused = false;
  public bool paused {
    get { return isPaused; }
    set { isPaused = value; }
  }

  /// <summary>
  /// Static, so setting it stops Update for every Anims instance at once; each instance's own
  /// paused flag is checked alongside it.
  /// </summary>
  static bool isPausedAll = false;
  public static bool pausedAll {
    get { return isPausedAll; }
    set { isPausedAll = value; }
  }

  /// <summary>
  /// Index of the current action in actions. It is -1 before the first InitAnim, and actions.Length
  /// once the list is done.
  /// </summary>
  int counter = -1;
  Action[] actions;
  object sprite;

  float currentTime = 0;
  /// <summary>
  /// Overshoot from the last finished timed action. It is subtracted from the next timed action's
  /// duration, so frame length does not push the sequence later.
  /// </summary>
  float extraTime = 0;
  /// <summary>
  /// 0 means stop after this pass, a positive value is the number of extra passes, and a negative
  /// value (from Repeat()) keeps decreasing on each restart.
  /// </summary>
  int repeat = 0;

  /// <summary>
  /// The loop repeats while the current action has no time left, so several short actions can
  /// finish in one frame. Example: deltaTime 0.1 with 0.02 left gives an overshoot of 0.08. A next
  /// action of 0.05 then starts at -0.03 and finishes in the same pass, carrying 0.03 on.
  /// </summary>
  void Update() {
    if (paused || pausedAll) return;
    currentTime -= Time.deltaTime;
    do {
      if (currentTime <= 0) {
        extraTime = -currentTime;
        currentTime = 0;
        // An instant action leaves currentTime untouched. When it is reached from Update,
        // currentTime is 0 here, so the next pass of the loop finishes it and moves on in the same
        // frame.
        actions[counter].FinishAction();
        InitAnim();
      }
      else {
        // Only reached when currentTime > 0, which needs totalTime > 0, so the division is safe.
        // Example: totalTime 2 with 0.5 left gives state 0.75.
        actions[counter].DoAction((actions[counter].totalTime - currentTime) / actions[counter].totalTime);
      }
    } while (currentTime <= 0);
  }

  /// <summary>
  /// Returns this so it can be chained on the Perform result, which has already started the first
  /// action.
  /// </summary>
  public Anims Repeat() {
    repeat = -1;
    return this;
  }

  public Anims Repeat(int times) {
    repeat = times;
    return this;
  }

  /// <summary>
  /// Advances to the next action, runs its setup, and either loads its duration (timed) or runs it
  /// immediately (instant). At the end of the list it restarts or destroys the component. Init runs
  /// before totalTime is read, so an action may set its duration during setup.
  /// </summary>
  void InitAnim() {
    counter++;
    
    if (counter < actions.Length) {
      if (actions[counter] != null) {
        actions[counter].Init(sprite);

        if (actions[counter] is TimeAction) {
          // Example: totalTime 0.5 with a 0.1 overshoot starts at 0.4. If the overshoot exceeds
          // the duration, the remainder stays in extraTime and Update finishes the action straight
          // away.
          currentTime = actions[counter].totalTime - extraTime;
          extraTime = (currentTime > 0? 0 : - currentTime);
        }
        else {
          actions[counter].DoAction();
        }
      }
      else {
        // Null entries are skipped by moving on to the next index, so counter never rests on a
        // null.
        InitAnim();
      }
    }
    else if (repeat == 0) {
      // A positive currentTime ends Update's do-while loop. Pausing stops any further steps before
      // Unity removes the component.
      currentTime = 1;
      paused = true;
      Destroy(this);
    }
    else {
      // From -1 this goes to -2, -3 and so on, moving away from 0, so an endless repeat does not
      // stop on its own.
      repeat -= 1;
      counter = -1;
      InitAnim();
    }
  }
  
  IEnumerator actionsCoroutine(Action[] actions, object sprite) {
    float extraTime = 0;

    for (var i = 0; i < actions.Length; i++) {
      actions[i].Init(sprite);
      
      if (actions[i] is TimeAction && actions[i].totalTime > 0) {
        float currentTime = actions[i].totalTime - extraTime;
        extraTime = 0;

        while (currentTime > 0) {
          if (!paused && !pausedAll) {
            currentTime -= Time.deltaTime;
            if (currentTime <= 0) {
              extraTime = -currentTime;
              currentTime = 0;
            }

            actions[i].DoAction(1 - (currentTime / actions[i].totalTime));
          }
          yield return null;
        }
        actions[i].FinishAction();
      }
      else {
        actions[i].DoAction();
        actions[i].FinishAction();
      }
    }
    Destroy(this);
  }

  /// <summary>
  /// Stores the list and target, then starts the first action right away, inside the Perform call.
  /// </summary>
  void RunActions(Action[] actions, object sprite) {
    this.actions = actions;
    this.sprite = sprite;
    InitAnim();
  }

  void RunAction(Action action, object sprite) {
    // A single instant action runs at once on the target object, and the component removes
    // itself. Timed actions go through the normal sequence.
    if (!(action is TimeAction)) {
      action.Init(sprite);
      action.DoAction();
      action.FinishAction();
      Destroy(this);
    }
    else {
      RunActions(new Action[] { action }, sprite);
    }
  }

  /// <summary>
  /// The action targets receive the component itself, not its GameObject. Actions that cast obj
  /// directly to a widget type rely on this.
  /// </summary>
  public static Anims Perform(Action[] actions, Component sprite) {
    Anims runAnim = sprite.gameObject.AddComponent<Anims>();
    runningAnims.Add(runAnim);
    runAnim.RunActions(actions, sprite);
    return runAnim;
  }

  public static Anims Perform(Action[] actions, GameObject go) {
    Anims runAnim = go.AddComponent<Anims>();
    runningAnims.Add(runAnim);
    runAnim.RunActions(actions, go);
    return runAnim;
  }

  /// <summary>
  /// Params overloads that forward to the array forms with the arguments swapped.
  /// </summary>
  public static Anims Perform(GameObject go, params Action[] actions) {
    return Perform(actions, go);
  }

  public static Anims Perform(Action action, Component sprite) {
    Anims runAnim = sprite.gameObject.AddComponent<Anims>();
    runningAnims.Add(runAnim);
    runAnim.RunAction(action, sprite);
    return runAnim;
  }

  public static Anims Perform(Component sprite, params Action[] actions) {
    return Perform(actions, sprite);
  }

  public static Anims Perform(Action action, GameObject go) {
    Anims runAnim = go.AddComponent<Anims>();
    runningAnims.Add(runAnim);
    runAnim.RunAction(action, go);
    return runAnim;
  }

  /// <summary>
  /// The factory runs once, here, and its single action is run on the GameObject.
  /// </summary>
  public static Anims Perform(GameObject go, Func<Action> action) {
    return Perform(go, new Action[] {action.Invoke()});
  }

  /// <summary>
  /// Puts a Delay of the given length in front of the action as one two-step sequence.
  /// </summary>
  public static Anims PerformAfterDelay(Action action, Component sprite, float delay) {
    Anims runAnim = sprite.gameObject.AddComponent<Anims>();
    runningAnims.Add(runAnim);
    runAnim.RunActions(new Action[] { new Delay(delay), action }, sprite);
    return runAnim;
  }

  public static Anims PerformAfterDelay(Action action, GameObject go, float delay) {
    Anims runAnim = go.gameObject.AddComponent<Anims>();
    runningAnims.Add(runAnim);
    runAnim.RunActions(new Action[] { new Delay(delay), action }, go);
    return runAnim;
  }

  /// <summary>
  /// Does nothing for animations not in the registry. With finish set, it jumps every remaining
  /// action to its end state: the current action is finished, and each later non-null action gets
  /// its setup, then DoAction if instant, then FinishAction. Without finish, the target keeps
  /// whatever mid-way values it had. Either way the component is disabled and destroyed.
  /// </summary>
  static void CancelAnim(Anims animationToCancel, bool finish) {
    if (runningAnims.Contains(animationToCancel)) {
      if (finish && animationToCancel.counter < animationToCancel.actions.Length) {
        // Pausing keeps Update from stepping the animation while Unity's deferred Destroy is
        // pending.
        animationToCancel.paused = true;

        animationToCancel.actions[animationToCancel.counter++].FinishAction();
        for (var j = animationToCancel.counter; j < animationToCancel.actions.Length; j++) {
          if (animationToCancel.actions[j] == null) continue;
          animationToCancel.actions[j].Init(animationToCancel.sprite);
          if (!(animationToCancel.actions[j] is TimeAction)) animationToCancel.actions[j].DoAction();
          animationToCancel.actions[j].FinishAction();
        }
        // Leaves counter inside the array range.
        animationToCancel.counter = animationToCancel.actions.Length - 1;
      }

      animationToCancel.enabled = false;
      Destroy(animationToCancel);
    }
  }

  public static void Cancel(object objectWithTheAnimation) {
    Cancel(objectWithTheAnimation, false);
  }

  public static void CancelAndFinish(object objectWithTheAnimation) {
    Cancel(objectWithTheAnimation, true);
  }

  /// <summary>
  /// A null or unsupported argument is ignored. An Anims instance is cancelled directly. For a
  /// GameObject, Anims components on it and on its children are cancelled. For any other Component,
  /// only the Anims on its own GameObject are cancelled, not those on children.
  /// </summary>
  static void Cancel(object objectWithTheAnimation, bool finishAnims) {
    if (objectWithTheAnimation == null) return;

    if (objectWithTheAnimation is Anims) {
      CancelAnim((Anims)objectWithTheAnimation, finishAnims);
    }
    else {
      GameObject go;
      
      if (objectWithTheAnimation is GameObject) {
        go = (GameObject)objectWithTheAnimation;
      }
      else if (objectWithTheAnimation is Component) {
        go = ((Component)objectWithTheAnimation).gameObject;
      }
      else return;

      Anims[] animations;
      
      if (objectWithTheAnimation is GameObject) {
        animations = go.gameObject.GetComponentsInChildren<Anims>();
      
        foreach (var anim in animations) {
          CancelAnim(anim, finishAnims);
        }
      }

      animations = go.gameObject.GetComponents<Anims>();
      
      foreach (var anim in animations) {
        CancelAnim(anim, finishAnims);
      }
    }
  }

  // USE ONLY IF NECESSARY
  public Anims Unregistred() {
    // A removed animation keeps running, but HasFinished already reports true and Cancel no longer
    // stops it.
    runningAnims.Remove(this);
    return this;
  }

  /// <summary>
  /// True once the animation has left the registry, which happens at destruction or through
  /// Unregistred.
  /// </summary>
  public static bool HasFinished(Anims a) {
    return !runningAnims.Contains(a);
  }

  /// <summary>
  /// Unity calls this when the component is actually destroyed, which is also when the animation
  /// leaves the registry.
  /// </summary>
  void OnDestroy() {
    runningAnims.Remove(this);
  }

  #region Actions

  /// <summary>
  /// Base of every step. Anims calls Init once when the step is reached, then either
  /// DoAction(state) each frame (timed) or DoAction() once (instant), and FinishAction at the end.
  /// Subclasses resolve their target from obj in PostInit.
  /// </summary>
  public abstract class Action {
    internal float totalTime;
    protected object obj;

    internal virtual void DoAction(float state) { }
    internal virtual void DoAction() { }
    internal virtual void FinishAction() { }

    /// <summary>
    /// Setup without a target, used by ActionEase when it has no object; obj keeps whatever it held
    /// before.
    /// </summary>
    internal virtual void Init() {
      PostInit();
    }

    internal virtual void Init(object obj) {
      this.obj = obj;
      PostInit();
    }

    protected virtual void PostInit() { }

    public Anims Perform(Component sprite) {
      return Anims.Perform(this, sprite);
    }

    public Anims Perform(GameObject go) {
      return Anims.Perform(this, go);
    }

    public Anims PerformAfterDelay(Component sprite, float delay) {
      return Anims.PerformAfterDelay(this, sprite, delay);
    }
  }

  /// <summary>
  /// Being a TimeAction is what makes Anims load totalTime and call DoAction(float). Other Action
  /// subclasses are treated as instant.
  /// </summary>
  public abstract class TimeAction : Action {
    internal override void Init(object obj) {
      this.obj = obj;
      PostInit();
    }
  }

  #region TimeAction

  /// <summary>
  /// Instant action that activates or deactivates a GameObject, or enables or disables a Behaviour.
  /// With no explicit object it uses the animation's target; a target of any other type is left
  /// unchanged.
  /// </summary>
  public class SetActive : Action {
    bool enabled;
    object nObj;

    public SetActive(bool setTo) {
      enabled = setTo;
    }
    public SetActive(GameObject nObj, bool setTo) {
      enabled = setTo;
      this.nObj = nObj;
    }
    
    public SetActive(GameObject nObj) {
      enabled = true;
      this.nObj = nObj;
    }

    public SetActive(Behaviour nObj, bool setTo) {
      enabled = setTo;
      this.nObj = nObj;
    }
    
    public SetActive(Behaviour nObj) {
      enabled = true;
      this.nObj = nObj;
    }
    
    public SetActive() {
      enabled = true;
    }

    internal override void DoAction() {
      // An object given in the constructor replaces the animation's target for this step.
      if (nObj != null) obj = nObj;
      
      if (obj is GameObject) {
        ((GameObject)obj).SetActive(enabled);
      }
      else if (obj is Behaviour) {
        ((Behaviour)obj).enabled = enabled;
      }
    }
  }

  /// <summary>
  /// Instant action that hands the clip to SoundManager.instance, as a loop or as a one-shot.
  /// </summary>
  public class PlaySound : Action {
    AudioClip clip;
    bool loop;

    public PlaySound(AudioClip clip, bool loop) {
      this.clip = clip;
      this.loop = loop;
    }

    internal override void DoAction() {
      if (loop) SoundManager.instance.PlaySoundLoop(clip, -1);
      else SoundManager.instance.PlaySoundOnce(clip);
    }
  }

  /// <summary>
  /// Instant action that invokes the delegate when the sequence reaches it. The typed variants
  /// below pass arguments captured at construction.
  /// </summary>
  public class Callback : Action {
    System.Action cb;
    public Callback(System.Action cb) {
      this.cb = cb;
    }

    internal override void DoAction() {
      cb();
    }
  }

  public class Callback1 : Action {
    Action<object> cb;
    object o;
    public Callback1(Action<object> cb, object o) {
      this.cb = cb;
      this.o = o;
    }
    
    internal override void DoAction() {
      cb(o);
    }
  }

  public class CallbackT<T> : Action {
    Action<T> cb;
    T o;
    public CallbackT(Action<T> cb, T o) {
      this.cb = cb;
      this.o = o;
    }
    
    internal override void DoAction() {
      cb(o);
    }
  }

  public class CallbackTY<T, Y> : Action {
    Action<T, Y> cb;
    T o1;
    Y o2;
    public CallbackTY(Action<T, Y> cb, T o1, Y o2) {
      this.cb = cb;
      this.o1 = o1;
      this.o2 = o2;
    }
    
    internal override void DoAction() {
      cb(o1, o2);
    }
  }


  /// <summary>
  /// Moves UIRect alpha linearly from its value at start to the target. Example: from 0.2 to 1 at
  /// state 0.5 gives 0.6.
  /// </summary>
  public class FadeTo : TimeAction {
    UIRect sprite;
    float totalChange, to, from;

    public FadeTo(float time, float value) {
      totalTime = time;
      to = value;
    }

    internal override void DoAction(float state) {
      sprite.alpha = from + (totalChange * state);
    }

    internal override void FinishAction() {
      sprite.alpha = to;
    }

    protected override void PostInit() {
      // A UIRect target is used as is; otherwise the UIRect is looked up on the GameObject or on
      // the component's GameObject.
      if (obj is UIRect) sprite = (UIRect)obj;
      else if (obj is GameObject) sprite = ((GameObject)obj).GetComponent<UIRect>();
      else if (obj is Component) sprite = ((Component)obj).GetComponent<UIRect>();

      from = sprite.alpha;
      totalChange = to - from;
    }
  }

  /// <summary>
  /// Moves a UISprite's fillAmount linearly to the target. obj is cast directly, so the target must
  /// be the UISprite component itself.
  /// </summary>
  public class FillTo : TimeAction {
    UISprite sprite;
    float totalChange, to, from;
    
    public FillTo(float time, float value) {
      totalTime = time;
      to = value;
    }
    
    internal override void DoAction(float state) {
      sprite.fillAmount = from + (totalChange * state);
    }
    
    internal override void FinishAction() {
      sprite.fillAmount = to;
    }
    
    protected override void PostInit() {
      sprite = (UISprite)obj;
      
      from = sprite.fillAmount;
      totalChange = to - from;
    }
  }

  /// <summary>
  /// Forces alpha to 0 at setup, so the fade always runs 0 to 1, whatever the alpha was before. The
  /// target must be the UIRect itself.
  /// </summary>
  public class FadeIn : TimeAction {
    UIRect sprite;

    public FadeIn(float time) {
      totalTime = time;
    }

    internal override void DoAction(float state) {
      sprite.alpha = state;
    }

    internal override void FinishAction() {
      sprite.alpha = 1;
    }

    protected override void PostInit() {
      sprite = (UIRect)obj;
      sprite.alpha = 0;
    }
  }

  /// <summary>
  /// Forces alpha to 1 at setup, then fades down to 0.
  /// </summary>
  public class FadeOut : TimeAction {
    UIRect sprite;

    public FadeOut(float time) {
      totalTime = time;
    }

    internal override void DoAction(float state) {
      sprite.alpha = 1 - state;
    }

    internal override void FinishAction() {
      sprite.alpha = 0;
    }

    protected override void PostInit() {
      sprite = (UIRect)obj;
      sprite.alpha = 1;
    }
  }

  
  /// <summary>
  /// Blends the widget's RGB toward the target. Alpha is read back each frame and kept, so a fade
  /// running at the same time is not overwritten.
  /// </summary>
  public class TintTo : TimeAction {
    protected UIWidget sprite;
    Color totalChange, changeTmp, to, from;
    
    public TintTo(float time, Color value) {
      totalTime = time;
      to = value;
    }
    
    internal override void DoAction(float state) {
      changeTmp = from + (totalChange * state);
      sprite.color = new Color(changeTmp.r, changeTmp.g, changeTmp.b, sprite.color.a);
    }
    
    internal override void FinishAction() {
      sprite.color = new Color(to.r, to.g, to.b, sprite.color.a);
    }
    
    protected override void PostInit() {
      sprite = (UIWidget)obj;
      from = sprite.color;
      totalChange = to - from;
    }
  }


  /// <summary>
  /// Like TintTo but interpolates alpha too, ending exactly on the given color.
  /// </summary>
  public class TintAndFadeTo : TimeAction {
    protected UIWidget sprite;
    Color totalChange, changeTmp, to, from;
    
    public TintAndFadeTo(float time, Color value) {
      totalTime = time;
      to = value;
    }
    
    internal override void DoAction(float state) {
      sprite.color = from + (totalChange * state);
    }
    
    internal override void FinishAction() {
      sprite.color = to;
    }
    
    protected override void PostInit() {
      sprite = (UIWidget)obj;
      from = sprite.color;
      totalChange = to - from;
    }
  }
  
  #endregion

  /// <summary>
  /// Toggles alpha between 0 and the visible value over times*2 equal slices of the duration,
  /// ending visible.
  /// </summary>
  public class Blink : TimeAction {
    protected UIRect sprite;

    bool visible;
    float visiblelAlpha;
    int times;

    public Blink(float time, int times) {
      totalTime = time;
      this.times = times *2;
    }

    internal override void DoAction(float state) {
      // Even slices are hidden. Example: times 3 gives 6 slices; state 0.1 is slice 0 (hidden) and
      // state 0.2 is slice 1 (shown).
      if ((int)(state * times) % 2 == 0) visible = false;
      else visible = true;

      sprite.alpha = visible? visiblelAlpha : 0;
    }

    internal override void FinishAction() {
      sprite.alpha = visiblelAlpha;
    }

    protected override void PostInit() {
      sprite = (UIWidget)obj;

      visible = (sprite.alpha == 0)? false : true;

      // An alpha of 0 at start would make the blink invisible, so 1 is used as the shown value in
      // that case.
      visiblelAlpha = visible? sprite.alpha : 1;
    }
  }

  /// <summary>
  /// Scales localScale linearly from its start value to the target. The float constructor scales
  /// all three axes equally.
  /// </summary>
  public class ScaleTo : TimeAction {
    Transform sprite;
    Vector3 totalChange, to, from;
    
    public ScaleTo(float time, Vector3 value) {
      totalTime = time;
      to = value;
    }

    public ScaleTo(float time, float value) {
      totalTime = time;
      to = value * Vector3.one;
    }
    
    internal override void DoAction(float state) {
      sprite.localScale = from + (totalChange * state);
    }
    
    internal override void FinishAction() {
      sprite.localScale = to;
    }
    
    protected override void PostInit() {
      if (obj is GameObject) {
        sprite = ((GameObject)obj).transform;
      }
      else if (obj is Component) {
        sprite = ((Component)obj).transform;
      }
      
      from = sprite.localScale;
      totalChange = to - from;
    }
  }

  /// <summary>
  /// Moves localPosition linearly to an absolute local target.
  /// </summary>
  public class MoveTo : TimeAction {
    Transform sprite;
    Vector3 totalChange, to, from;

    public MoveTo(float time, Vector3 value) {
      totalTime = time;
      to = value;
    }

    internal override void DoAction(float state) {
      sprite.localPosition = from + (totalChange * state);
    }

    internal override void FinishAction() {
      sprite.localPosition = to;
    }

    //Called before running, use if to calculate anything
    protected override void PostInit() {
      if (obj is GameObject) {
        sprite = ((GameObject)obj).transform;
      }
      else if (obj is Component) {
        sprite = ((Component)obj).transform;
      }

      from = sprite.localPosition;
      totalChange = to - from;
    }
  }

  /// <summary>
  /// Moves by an offset relative to the position at the moment the step starts, not when it was
  /// constructed.
  /// </summary>
  public class MoveBy : TimeAction {
    Transform sprite;
    Vector3 totalChange, to, from, by;
    
    public MoveBy(float time, Vector3 value) {
      totalTime = time;
      to = value;
      by = value;
    }
    
    internal override void DoAction(float state) {
      sprite.localPosition = (from + (totalChange * state));
    }
    
    internal override void FinishAction() {
      sprite.localPosition = to;
    }
    
    //Called before running, use if to calculate anything
    protected override void PostInit() {
      if (obj is GameObject) {
        sprite = ((GameObject)obj).transform;
      }
      else if (obj is Component) {
        sprite = ((Component)obj).transform;
      }
      
      from = sprite.localPosition;
      // Example: starting at (1,0,0) with by (0,2,0) gives to (1,2,0), so totalChange equals by.
      to = from + by;
      totalChange = to - from;
    }
  }


  /// <summary>
  /// Rotates around the z axis by a relative angle taken from the start rotation. It writes
  /// eulerAngles, so x and y end as 0.
  /// </summary>
  public class RotateBy : TimeAction {
    Transform sprite;
    float totalChange, to, from, by;
    
    public RotateBy(float time, float value) {
      totalTime = time;
      to = value;
      by = value;
    }
    
    internal override void DoAction(float state) {
      // The start angle comes back from Unity in 0 to 360, so the result may pass 360. Example:
      // 350 plus 20 gives 370, the same rotation as 10.
      sprite.eulerAngles = (Vector3.forward * (from + (totalChange * state)));
    }
    
    internal override void FinishAction() {
      sprite.eulerAngles = Vector3.forward * to;
    }
    
    //Called before running, use if to calculate anything
    protected override void PostInit() {
      if (obj is GameObject) {
        sprite = ((GameObject)obj).transform;
      }
      else if (obj is Component) {
        sprite = ((Component)obj).transform;
      }
      
      from = sprite.eulerAngles.z;
      to = from + by;
      totalChange = to - from;
    }
  }

  /// <summary>
  /// Slides a UIPanel's clipOffset linearly to the target offset.
  /// </summary>
  public class ClipOffsetTo : TimeAction {
    UIPanel panel;
    Vector2 totalChange, to, from;
    
    public ClipOffsetTo(float time, Vector2 value) {
      totalTime = time;
      to = value;
    }
    
    internal override void DoAction(float state) {
      panel.clipOffset = (from + (totalChange * state));
    }
    
    internal override void FinishAction() {
      panel.clipOffset = to;
    }
    
    protected override void PostInit() {
      if (obj is UIPanel) panel = (UIPanel)obj;
      else if (obj is GameObject) panel = ((GameObject)obj).GetComponent<UIPanel>();
      else if (obj is Component) panel = ((Component)obj).GetComponent<UIPanel>();
      
      from = panel.clipOffset;
      totalChange = to - from;
    }
  }

  /// <summary>
  /// Resizes a UIWidget linearly to the target width and height.
  /// </summary>
  public class SetDimensions : TimeAction {
    UIWidget widget;
    Vector2 totalChange, to, from;
    
    public SetDimensions(float time, Vector2 value) {
      totalTime = time;
      to = value;
    }
    
    public SetDimensions(float time, int toWidth, int toHeight) {
      totalTime = time;
      to = new Vector2(toWidth, toHeight);
    }
    
    internal override void DoAction(float state) {
      Vector2 change = (from + (totalChange * state));
      // Values are truncated each frame. Example: 100 to 150 at state 0.33 gives 116.5, set as
      // 116.
      widget.SetDimensions((int)change.x, (int)change.y);
    }
    
    internal override void FinishAction() {
      widget.SetDimensions((int)to.x, (int)to.y);
    }
    
    protected override void PostInit() {
      if (obj is UIWidget) widget = (UIWidget)obj;
      else if (obj is GameObject) widget = ((GameObject)obj).GetComponent<UIWidget>();
      else if (obj is Component) widget = ((Component)obj).GetComponent<UIWidget>();
      
      from = new Vector2(widget.width, widget.height);
      totalChange = to - from;
    }
  }

  
  /// <summary>
  /// Wraps a timed action and passes it an eased progress value from Interpolation.Interpolate with
  /// the chosen type in place of the linear one.
  /// </summary>
  public class ActionEase : TimeAction {
    Interpolation.type iType;
    TimeAction action;
    
    public ActionEase(TimeAction a, Interpolation.type interpolationType) {
      action = a;
      iType = interpolationType;
    }
    
    internal override void DoAction(float state) {
      action.DoAction(Interpolation.Interpolate(0, 1, 1, state, iType));
    }
    
    internal override void FinishAction() {
      action.FinishAction();
    }
    
    protected override void PostInit() {
      // Copies the wrapped action's duration during setup. InitAnim reads totalTime only after
      // Init, so the wrapper runs for the inner action's length.
      totalTime = action.totalTime;
      if (obj != null) action.Init(obj);
      else action.Init();
    }
  }

  /// <summary>
  /// Has only a duration; the base DoAction and FinishAction do nothing, so it just holds the
  /// sequence back.
  /// </summary>
  public class Delay : TimeAction {
    public Delay(float time) {
      totalTime = time;
    }
  }

  /// <summary>
  /// Flipbook animation that switches a UISprite's spriteName through the given frames at even
  /// intervals.
  /// </summary>
  public class Animation : TimeAction {
    UISprite sprite;
    
    int iterations = 1;

    string originalName;
    string[] spriteNames;
    bool restoreOriginalFrame;

    int lastSpritename;
    int currentSpritename;
    
    bool makePixelPerfect;
    float pixelPerfectFactor = 1;

    public Animation(float time, string[] spriteNames, bool restoreOriginalFrame, float pixelPerfectFactor = 1) {
      // The time argument is per frame. Example: 0.1 with 5 names gives 0.5 in total.
      this.totalTime = time * spriteNames.Length * iterations;
      this.spriteNames = spriteNames;
      this.restoreOriginalFrame = restoreOriginalFrame;
      this.pixelPerfectFactor = 1/pixelPerfectFactor;
    }

    public Anims.Animation MakePixelPerfect(float pixelPerfectFactor = 1) {
      this.makePixelPerfect = true;
      this.pixelPerfectFactor = 1/pixelPerfectFactor;
      return this;
    }

    internal override void DoAction(float state) {
      // state is below 1 whenever DoAction(float) runs, so the index stays within range. Example:
      // 5 frames at state 0.45 gives index 2.
      currentSpritename = Mathf.FloorToInt(state * spriteNames.Length);
      
      if (currentSpritename != lastSpritename) {
        sprite.spriteName = spriteNames[currentSpritename];
        lastSpritename = currentSpritename;
        ProcessPixelPerfect();
      }
    }

    void ProcessPixelPerfect() {
      if (makePixelPerfect) {
        sprite.MakePixelPerfect();
        // The factor is stored inverted, so a factor of 2 halves the pixel-perfect size.
        sprite.SetDimensions((int)(sprite.width * pixelPerfectFactor), (int)(sprite.height * pixelPerfectFactor));
      }
    }

    internal override void FinishAction() {
      // Shows either the frame from before the animation or the last frame of the list.
      sprite.spriteName = restoreOriginalFrame ? originalName : spriteNames[spriteNames.Length-1];
      ProcessPixelPerfect();
    }

    protected override void PostInit() {
      sprite = (UISprite)obj;
      originalName = sprite.spriteName;
      sprite.spriteName = spriteNames[0];
    }
  }

  /// <summary>
  /// Moves an AudioSource's volume linearly to the target, starting playback at setup if the source
  /// is silent.
  /// </summary>
  public class FadeSoundTo : TimeAction {
    AudioSource audio;
    float totalChange, to, from;
    bool setClipToNull;

    public FadeSoundTo(float time, float value) {
      totalTime = time;
      to = value;
    }

    public FadeSoundTo(float time, float value, bool setClipToNull) {
      totalTime = time;
      to = value;
      this.setClipToNull = setClipToNull;
    }

    internal override void DoAction(float state) {
      audio.volume = from + (totalChange * state);
    }

    internal override void FinishAction() {
      audio.volume = to;

      // Only an exact 0 target stops the source, and the clip is cleared only when the constructor
      // asked for it.
      if (to == 0) {
        audio.Stop();

        if (setClipToNull) {
          audio.clip = null;
        }
      }
    }

    protected override void PostInit() {
      if (obj is AudioSource) audio = (AudioSource)obj;
      else if (obj is GameObject) audio = ((GameObject)obj).GetComponent<AudioSource>();
      else if (obj is Component) audio = ((Component)obj).GetComponent<AudioSource>();

      from = audio.volume;
      totalChange = to - from;

      if (!audio.isPlaying) audio.Play();
    }
  }
  #endregion
}
