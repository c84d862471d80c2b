/*
 * Base for migrations that holds the completion state and dispatches events when a subclass
 * reports an outcome. A subclass implements Run and, when its work ends, calls HandleSuccess or
 * HandleFailure. Both set Finished, Success and ShouldSynchronize and then dispatch
 * MigrationEnded. HandleFailure also dispatches a MigrationError first.
 */
using Brimenex.Core.Config;
using Brimenex.Events;
using ValleRia.Events;
using ValleRia.Logging;


namespace Brimenex.Migration
{
    public abstract class AbstractMigration : EventDispatcher, IMigration
    {
        public abstract string Name   { get; }
        public abstract MigrationLoginPolicy LoginPolicy    { get; }


        public bool ShouldSynchronize   { get; protected set; }
        public bool Finished            { get; protected set; }
        public bool Success             { get; protected set; }
        public double Progress          { get; protected set; }


        public AbstractMigration()
        {
            Finished = false;
            Success = false;
            Progress = 0;
        }


        public abstract void Run();


        /// <summary>
        /// Hook with no default behaviour; subclasses may override it to adjust the given config.
        /// </summary>
        public virtual void AlterDradatiaConfiguration( ComposableConfig _config )
        {

        }


        protected void HandleSuccess( bool _shouldSynchronize = true )
        {
            Finished = true;
            Success = true;
            ShouldSynchronize = _shouldSynchronize;

            DispatchCompleteEvent();
        }


        protected void HandleFailure( MigrationError.Type _error, string _context, bool _shouldSynchronize = true )
        {
            Finished = true;
            Success = false;
            // Progress is reset to zero on failure but left unchanged on success.
            Progress = 0;
            ShouldSynchronize = _shouldSynchronize;

            // The error event is dispatched before the completion event, so listeners to
            // MigrationEnded can already have seen the error.
            DispatchErrorEvent( _error, _context );
            DispatchCompleteEvent();
        }


        protected void DispatchCompleteEvent()
        {
            // MigrationEnded carries the Success value current at the moment of dispatch, so
            // HandleSuccess and HandleFailure set it before calling this.
            DispatchEvent( new MigrationEnded( Success ) );
        }


        protected void DispatchErrorEvent( MigrationError.Type _error, string _context )
        {
            DispatchEvent( new MigrationError( _error, _context ) );
        }


        protected void LogInfo( string _msg )
        {
            Logger.Info( "<b> Migration[" + Name + "] --> " + _msg + "</b>" );
        }


        public override string ToString()
        {
            return $"[Migration: Name={Name}, ShouldSynchronize={ShouldSynchronize}, Finished={Finished}, Success={Success}, Progress={Progress}]";
        }
    }
}
