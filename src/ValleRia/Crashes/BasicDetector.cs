/*
 * Converts a runtime unhandled-exception notification into an UnhandledException event. It casts
 * the reported exception object and dispatches the event to this detector's listeners.
 */
using System;
using ValleRia.Events;

namespace ValleRia.Crashes
{
    public class BasicDetector : EventDispatcher, ICrashDetector
    {
        public BasicDetector()
        {
            throw new NotSupportedException("ValleRia.Crashes.BasicDetector is not supported yet, because it is incomplete.");
        }

        private void OnHandleUnresolvedException(object _sender, UnhandledExceptionEventArgs _e)
        {
            DispatchEvent(new UnhandledException((Exception)_e.ExceptionObject));
        }
    } // class BasicDetector

} // namespace ValleRia.Crashes
