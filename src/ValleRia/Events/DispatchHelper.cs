using System;
using System.Threading;

using ValleRia.Logging;
using ValleRia.Tick;

namespace ValleRia.Events {
    /// <summary>
    /// Utility classes used to perform common operations on
    /// <see cref="IEventDispatcher"/> instances.
    /// 
    /// This is particularly useful when performed operations that can take
    /// indefinite amounts of time (like interacting over the network or
    /// communicating with device services).
    /// 
    /// This "helper" class was created to better readability on the code that
    /// utilizes these operations.
    /// </summary>
    public static class DispatchHelper<E>
    where E : Event {

        #region WaitForEvent
        /// <summary>
        /// Waits on the current thread until a predicated event is received.
        /// </summary>
        /// 
        /// <returns>
        /// The received event.
        /// </returns>
        /// 
        /// <param name="_ed">
        /// Dispatcher on which we are waiting.
        /// </param>
        /// 
        /// <param name="_pred">
        /// Predicate to use when evaluating dispatched events.
        /// </param>
        public static E WaitForEvent(IEventDispatcher _ed, EventReceiverPredicate<E> _pred) {
            // Passing a null lock and an always-true wait predicate makes this an unconditional
            // blocking wait.
            return WaitForEventWithLock( _ed, null, delegate() { return true; }, _pred );
        }

        /// <summary>
        /// Accepts the first event of type E with no further filter.
        /// </summary>
        public static E WaitForEvent(IEventDispatcher _ed) {
            return WaitForEvent( _ed, delegate(E _ev) { return true; } );
        }

        public static E WaitForEvent(IEventDispatcher _ed, string _name) {
            return WaitForEvent( _ed, delegate(E _ev) { return _ev.type == _name; } );
        }

        /// <summary>
        /// Blocks the calling thread until a matching event arrives, with no timeout; it must not
        /// be called on the thread that dispatches, or it never returns. Returns null only when
        /// _wait says not to wait.
        /// </summary>
        public static E WaitForEventWithLock(IEventDispatcher _ed, object _lock, EventReceiverWaitPredicate _wait, EventReceiverPredicate<E> _pred) {
            object condVar = new object();
            E dispatchedEvent = null;

            // Runs on the dispatching thread; it sets the result under condVar and pulses the
            // waiter.
            EventReceiver<E> receiver = new EventReceiver<E>( delegate(E _ev) {
                if( _pred.Invoke(_ev) ) {
                    lock( condVar ) {
                        dispatchedEvent = _ev;
                        Monitor.Pulse( condVar );
                    }
                }
            });

            // When a lock is given, it is held across the _wait check and the AddListener call, so
            // whoever changes the waited-on state under the same lock cannot slip an event in
            // between.
            if( _lock != null ) { Monitor.Enter( _lock ); }
            if( _wait.Invoke() ) {
                lock( condVar ) {
                    // condVar is taken before the listener is added, so a pulse from a quick
                    // dispatch cannot fire before Wait starts.
                    _ed.AddListener( receiver );
                    // Released only after the listener is in place; the caller's lock must be held
                    // exactly once here.
                    if( _lock != null ) { Monitor.Exit( _lock ); }
                    // The loop covers spurious wake-ups; Monitor.Wait releases condVar, which lets
                    // the receiver take it.
                    while( dispatchedEvent == null ) {
                        Monitor.Wait( condVar );
                    }
                }
                // Removed outside condVar; an event arriving between the wake-up and this call may
                // overwrite dispatchedEvent.
                _ed.RemoveListener( receiver );
            } else {
                if( _lock != null ) { Monitor.Exit( _lock ); }
            }

            return dispatchedEvent;
        }
        #endregion

        #region DispatchAndWait
        /// <summary>
        /// Dispatches a given event and waits on the current thread until
        /// a predicated event is received on the same dispatcher.
        ///
        /// This method is particularly useful on cases where the current thread
        /// is waiting for a particular event to come back from a service request
        /// that was dispatched on the same dispatcher.
        /// </summary>
        /// 
        /// <returns>
        /// The received event.
        /// </returns>
        /// 
        /// <param name="_eventDispatcher">
        /// Dispatcher which will be dispatching the given event.
        /// </param>
        /// 
        /// <param name="_eventToDispatch">
        /// Event to be dispatched.
        /// </param>
        /// 
        /// <param name="_pred">
        /// Predicate to use when evaluating dispatched events.
        /// </param>
        public static E DispatchAndWait(IEventDispatcher _eventDispatcher, Event _eventToDispatch, EventReceiverPredicate<E> _pred) {
            // Same handshake as WaitForEventWithLock, but the listener is added before dispatching
            // so a synchronous reply is also caught.
            object condVar = new object();
            E dispatchedEvent = null;

            EventReceiver<E> receiver = new EventReceiver<E>( delegate(E _ev) {
                if( _pred.Invoke(_ev) ) {
                    lock( condVar ) {
                        dispatchedEvent = _ev;
                        Monitor.Pulse( condVar );
                    }
                }
            });

            Logger.Debug( "DispatchAndWait will now add " + receiver + " as a listener to " + _eventDispatcher +" and then dispatch "+_eventToDispatch );

            _eventDispatcher.AddListener( receiver );
            // If the dispatcher calls listeners on this thread and the reply arrives during this
            // call, dispatchedEvent is already set and the loop below does not wait.
            _eventDispatcher.DispatchEvent( _eventToDispatch );

            lock( condVar ) {
                // Blocks with no timeout; if no matching event comes, the thread never returns.
                while( dispatchedEvent == null ) {
                    Monitor.Wait( condVar );
                }
            }

            _eventDispatcher.RemoveListener( receiver );

            return dispatchedEvent;
        }

        /// <summary>
        /// Dispatches a given event and waits on the current thread until
        /// a named event is received on the same dispatcher.
        ///
        /// This method is particularly useful on cases where the current thread
        /// is waiting for a particular event to come back from a service request
        /// that was dispatched on the same dispatcher.
        /// </summary>
        /// 
        /// <returns>
        /// The received event.
        /// </returns>
        /// 
        /// <param name="_eventDispatcher">
        /// Dispatcher which will be dispatching the given event.
        /// </param>
        /// 
        /// <param name="_eventToDispatch">
        /// Event to be dispatched.
        /// </param>
        /// 
        /// <param name="_eventType">
        /// Event name on which to be notified.
        /// </param>
        public static E DispatchAndWait(IEventDispatcher _eventDispatcher, Event _eventToDispatch, string _eventType) {
            // Only the event type name is compared; the event class is still E.
            return DispatchAndWait(_eventDispatcher, _eventToDispatch, delegate(E _ev) { return _ev.type == _eventType; });
        }

        /// <summary>
        /// Dispatches a given event and waits on the current thread until
        /// any event is received on the same dispatcher.
        ///
        /// This method is particularly useful on cases where the current thread
        /// is waiting for a particular event to come back from a service request
        /// that was dispatched on the same dispatcher.
        /// </summary>
        /// 
        /// <returns>
        /// The received event.
        /// </returns>
        /// 
        /// <param name="_eventDispatcher">
        /// Dispatcher which will be dispatching the given event.
        /// </param>
        /// 
        /// <param name="_eventToDispatch">
        /// Event to be dispatched.
        /// </param>
        public static E DispatchAndWait(IEventDispatcher _eventDispatcher, Event _eventToDispatch) {
            // Any event of type E matches, and that can include _eventToDispatch itself if it is
            // an E that reaches listeners.
            return DispatchAndWait( _eventDispatcher, _eventToDispatch, delegate(E _ev) { return true; } );
        }
        #endregion

        #region ListenOnce
        /// <summary>
        /// Registers a listener on a dispatcher, that will wait (and execute) for
        /// a single matching event to be dispatched.
        /// </summary>
        /// <returns>The registered receiver.</returns>
        /// <param name="_eventDispatcher">Event dispatcher.</param>
        /// <param name="_cb"> Callback to be executed.</param>
        /// <param name="_pred"> Predicate to be checked BEFORE the callback is executed.</param>
        public static EventReceiver<E> ListenOnce(IEventDispatcher _eventDispatcher, EventReceiverCallback<E> _cb, EventReceiverPredicate<E> _pred) {
            return ListenOnce( _eventDispatcher, _cb, _pred, string.Empty );
        }

        public static EventReceiver<E> ListenOnce(IEventDispatcher _eventDispatcher, EventReceiverCallback<E> _cb, EventReceiverPredicate<E> _pred, string _eventType) {
            // Set to null first so the delegate can capture the variable and remove its own
            // receiver.
            EventReceiver<E> receiver = null;
            receiver = new EventReceiver<E>( delegate(E _event) {
                // Removal happens before the callback so the callback can dispatch again without
                // firing this receiver a second time.
                if( _pred.Invoke(_event) ) {
                    _eventDispatcher.RemoveListener( receiver );
                    _cb.Invoke( _event );
                }
            }, _eventType );

            _eventDispatcher.AddListener( receiver );
            return receiver;
        }
        /// <summary>
        /// Registers a listener on a dispatcher, that will wait (and execute) for
        /// a single event of the given type to be dispatched.
        /// </summary>
        /// <returns>The registered receiver.</returns>
        /// <param name="_eventDispatcher">Event dispatcher.</param>
        /// <param name="_cb">Callback to be executed.</param>
        /// <param name="_eventType"> Type of event the callback will hear.</param>
        public static EventReceiver<E> ListenOnce(IEventDispatcher _eventDispatcher, EventReceiverCallback<E> _cb, string _eventType) {
            // An empty type name matches every event of type E.
            return ListenOnce( _eventDispatcher, _cb, delegate(E _ev) { return _eventType == string.Empty || _ev.type == _eventType; } );
        }

        public static EventReceiver<E> ListenOnce(IEventDispatcher _eventDispatcher, EventReceiverCallback<E> _cb) {
            return ListenOnce( _eventDispatcher, _cb, string.Empty );
        }
        #endregion

        #region AddListener
        public static EventReceiver<E> AddListener(IEventDispatcher _eventDispatcher, EventReceiverCallback<E> _cb, EventReceiverPredicate<E> _pred, int _priority = 0) {
            EventReceiver<E> receiver = new EventReceiver<E>( delegate(E _event) {
                if( _pred.Invoke(_event) ) {
                    _cb.Invoke( _event );
                }
            });
            _eventDispatcher.AddListener( receiver, _priority );
            return receiver;
        }

        public static EventReceiver<E> AddListener(IEventDispatcher _eventDispatcher, EventReceiverCallback<E> _cb, string _eventType, int _priority = 0) {
            // An empty type name here means every event of type E is accepted.
            return AddListener( _eventDispatcher, _cb, delegate(E _ev) { return _eventType == string.Empty || _ev.type == _eventType; }, _priority );
        }

        public static EventReceiver<E> AddListener(IEventDispatcher _eventDispatcher, EventReceiverCallback<E> _cb, int _priority = 0) {
            return AddListener( _eventDispatcher, _cb, string.Empty, _priority );
        }

        public static EventReceiver<E> AddListener(IEventDispatcher _eventDispatcher, IEventReceiver _listener, EventReceiverPredicate<E> _pred, int _priority = 0) {
            EventReceiver<E> receiver = new EventReceiver<E>( delegate(E _event) {
                if( _pred.Invoke(_event) ) {
                    _listener.notify( _event );
                }
            });
            _eventDispatcher.AddListener( receiver, _priority );
            return receiver;
        }
        #endregion

        #region Dispatch Timeout
        public static TickReceiver ScheduleDispatch(IEventDispatcher _dispatcher, Event _event, TimeSpan _delay) {
            // Returns the tick receiver; pass it to CancelScheduledDispatch before the delay ends
            // to stop the dispatch.
            return TickHelper.SetTimeout( _delay, (dt)=> _dispatcher.DispatchEvent( _event ) );
        }

        public static TickReceiver ScheduleDispatch(IEventDispatcher _dispatcher, Event _event, float _delaySec) {
            return TickHelper.SetTimeout( _delaySec, (dt)=> _dispatcher.DispatchEvent( _event ) );
        }

        /// <summary>
        /// Cancels a dispatch scheduled with one of the ScheduleDispatch methods.
        /// </summary>
        /// <param name="_receiver">The scheduled dispatch to be cancelled.</param>
        public static void CancelScheduledDispatch(TickReceiver _receiver) {
            // Has no effect on a dispatch that has already run.
            TickHelper.RemoveReceiver( _receiver );
        }
        #endregion
    }
}
