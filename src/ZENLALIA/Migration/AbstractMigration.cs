/*
 * Base class for migrations. Subclasses supply Name, LoginPolicy and Run, then report the outcome
 * through HandleSuccess or HandleFailure. Those methods set the state flags, send analytics and
 * dispatch events to listeners. Finished, Success and Progress start at false, false and 0, and
 * ShouldSynchronize stays false until an outcome sets it.
 */
using Brimenex.Core.Config;
using ValleRia.Events;
using ValleRia.Logging;

namespace ZENLALIA.Migration
{
    public abstract class AbstractMigration : EventDispatcher , IMigration , IEventDispatcher
    {
        public abstract string Name { get; }

        public abstract MigrationLoginPolicy LoginPolicy { get; }

        public abstract void Run();

        public AbstractMigration()
        {
            Finished = false;
            Success = false;
            Progress = 0;
        }

        /// <summary>
        /// Does nothing by default. Subclasses override it to change the given configuration.
        /// </summary>
        public virtual void AlterLuminusConfiguration ( ComposableConfig _config )
        {}

        public bool ShouldSynchronize { get; protected set; }

        public bool Finished { get; protected set; }

        public bool Success { get; protected set; }

        public double Progress { get; protected set; }

        /// <summary>
        /// Synchronizing is allowed unless the caller passes false. The queue runner ANDs this flag
        /// across the round.
        /// </summary>
        protected void HandleSuccess ( bool _shouldSynchronize = true )
        {
            Finished = true;
            Success = true;
            ShouldSynchronize = _shouldSynchronize;

            ZENLALIAAnalytics.instance.MigrationCompletedSuccessfully(Name);
            DispatchCompleteEvent();
        }

        /// <summary>
        /// Progress is reset to 0 on failure. The error event goes out before MigrationEnded, so
        /// listeners learn the cause before the completion.
        /// </summary>
        protected void HandleFailure ( MigrationError.Type _error , string _context , bool _shouldSynchronize = true )
        {
            Finished = true;
            Success = false;
            Progress = 0;
            ShouldSynchronize = _shouldSynchronize;

            ZENLALIAAnalytics.instance.MigrationError(Name , _context);
            DispatchErrorEvent( _error , _context );
            DispatchCompleteEvent();
        }

        protected void DispatchCompleteEvent()
        {
            DispatchEvent(new MigrationEnded(Success));
        }

        protected void DispatchErrorEvent ( MigrationError.Type _error , string _context )
        {
            DispatchEvent(new MigrationError(_error , _context));
        }

        protected void LogInfo ( string _msg )
        {
            Logger.Info("<b> Migration[" + Name + "] --> " + _msg + "</b>");
        }

        public override string ToString()
        {
            return string.Format("[Migration: Name={0}, ShouldSynchronize={1}, Finished={2}, Success={3}, Progress={4}]", Name, ShouldSynchronize, Finished, Success, Progress);
        }
    }
}
