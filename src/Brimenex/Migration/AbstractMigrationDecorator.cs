/*
 * Wraps another IMigration so a subclass can control how and when it runs. The subclass implements
 * Run and calls ExecuteMigration to start the wrapped migration, possibly more than once. Listener
 * calls, Success, Progress, Name, LoginPolicy and ShouldSynchronize are forwarded to the wrapped
 * migration, so events reach listeners through its dispatcher.
 */
using ValleRia.Events;

namespace Brimenex.Migration
{
  public abstract class AbstractMigrationDecorator : IMigration, IEventDispatcher
  {
    IMigration m_migration;

    public abstract void Run ();

    public AbstractMigrationDecorator (IMigration _migration)
    {
      m_migration = _migration;
    }

    protected void ExecuteMigration ()
    {      
      m_migration.Run ();
    }

    protected IMigration MigrationObj {
      get { return m_migration;}
    }

    #region IDispatcher
    public void AddListener (IEventReceiver _listener, int _priority)
    {
      m_migration.AddListener (_listener, _priority);
    }

    public void AddListener (IEventReceiver _listener)
    {
      m_migration.AddListener (_listener);
    }

    public void RemoveListener (IEventReceiver _listener)
    {
      m_migration.RemoveListener (_listener);
    }

    public bool HasListener (IEventReceiver _listener)
    {
      return m_migration.HasListener (_listener);
    }

    /// <summary>
    /// Listeners added through this decorator are registered on the wrapped migration, so events
    /// are dispatched there. Calling this always throws NotSupportedException.
    /// </summary>
    public void DispatchEvent (Event _event)
    {
      throw new System.NotSupportedException ();
    }

    public bool ShouldSynchronize { 
      get { return m_migration.ShouldSynchronize; }
    }
    #endregion

    #region IProgress

    /// <summary>
    /// Unlike the forwarded members, Finished is stored here and set by subclasses, so it can
    /// differ from MigrationObj.Finished.
    /// </summary>
    public bool Finished { get; protected set; }

    public bool Success { 
      get { return m_migration.Success; }
    }

    public double Progress {
      get { return m_migration.Progress; }
    }
    #endregion

    #region IIdentifiable
    public string Name {
      get { return m_migration.Name; }
    }
    #endregion

    public MigrationLoginPolicy LoginPolicy {
      get { return m_migration.LoginPolicy; }
    }

    public override string ToString ()
    {
      return string.Format ("[AbstractMigrationDecorator: DecoratedMigration={0}]", m_migration);
    }
  }
}
