/*
 * Fluent builder that appends actions, delays and delegates to one SequentialCompositeAction and
 * returns itself for chaining. Argument order matters: with the delay first, the Delay is appended
 * before the action; with the delay last, after it. Float values are seconds. Create returns the
 * same sequence object each time, so anything added after Create also changes a sequence already
 * handed out.
 */
using System;

namespace ValleRia.Actions
{
  public class SeqBuilder
  {
    public SeqBuilder() {
      m_seq = new SequentialCompositeAction();
    }

    public SeqBuilder Add(IAction _action) {
      // Null actions are skipped without error, so Add(1f, null) still appends the one-second
      // delay.
      if (_action == null) {
        return this;
      }

      m_seq.Add(_action);
      return this;
    }

    public SeqBuilder AddDelay(TimeSpan _delay) {
      return Add(new Delay(_delay));
    }

    public SeqBuilder AddDelay(float _delay) {
      return AddDelay(TimeSpan.FromSeconds(_delay));
    }

    /// <summary>
    /// A bare TimeSpan or float is treated as a delay.
    /// </summary>
    public SeqBuilder Add(TimeSpan _delay) {
      return AddDelay(_delay);
    }

    public SeqBuilder Add(float _delay) {
      return AddDelay(_delay);
    }

    public SeqBuilder Add(Action _delegate) {
      return Add(new DelegateAction(_delegate));
    }

    public SeqBuilder Add(TimeSpan _delay, IAction _action) {
      AddDelay(_delay);
      Add(_action);
      return this;
    }

    public SeqBuilder Add(float _delay, IAction _action) {
      return Add(TimeSpan.FromSeconds(_delay), _action);
    }

    public SeqBuilder Add(TimeSpan _delay, Action _delegate) {
      return Add(_delay, new DelegateAction(_delegate));
    }

    public SeqBuilder Add(float _delaySec, Action _delegate) {
      return Add(TimeSpan.FromSeconds(_delaySec), _delegate);
    }

    public SeqBuilder Add(IAction _action, TimeSpan _delay) {
      Add(_action);
      AddDelay(_delay);
      return this;
    }

    public SeqBuilder Add(IAction _action, float _delay) {
      return Add(_action, TimeSpan.FromSeconds(_delay));
    }

    public SeqBuilder Add(Action _delegate, TimeSpan _delay) {
      return Add(new DelegateAction(_delegate), _delay);
    }

    public SeqBuilder Add(Action _delegate, float _delaySec) {
      return Add(_delegate, TimeSpan.FromSeconds(_delaySec));
    }

    public SequentialCompositeAction Create() {
      return m_seq;
    }

    /// <summary>
    /// The same sequence object is wrapped in a Repeat, and _times is passed through unchanged.
    /// </summary>
    public Repeat CreateRepeat(int _times = -1) {
      return new Repeat(m_seq, _times);
    }

    SequentialCompositeAction m_seq;
  }
}
