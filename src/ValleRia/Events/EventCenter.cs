using System;
using System.Collections.Generic;

using ValleRia.Collections;
using ValleRia.Tick;

namespace ValleRia.Events {
    /// <summary>
    /// Global static event bus. Receivers go to one shared dispatcher, and the event classes each
    /// listener registered for are tracked separately so that HasListener and removal can work per
    /// class.
    /// </summary>
    public static class EventCenter {
        #region Static Fields
        private static EventDispatcher s_dispatcher = null;

        /// <summary>
        /// Maps each listener or callback to every event class it has registered for, so one
        /// listener may hold several classes.
        /// </summary>
        private static MultiMap<object, Type> m_eventTypesByListener = null;

        /// <summary>
        /// Lets a callback delegate be mapped back to its wrapping receiver so it can be removed.
        /// Each callback has only one slot.
        /// </summary>
        private static Dictionary<object, IEventReceiver> s_receiversByCallback = null;
        #endregion

        #region Constructors
        static EventCenter() {
            s_dispatcher = new EventDispatcher();
            m_eventTypesByListener = new MultiMap<object, Type>();
            s_receiversByCallback = new Dictionary<object, IEventReceiver>();
        }
        #endregion

        #region Receiver Callback Registration
        /// <summary>
        /// Adds an event listener for the given event class.
        /// </summary>
        /// 
        /// <param name="_listener">
        /// Object to be notified.
        /// </param>
        /// 
        /// <param name="_priority">
        /// Order on which to be called in the ordered callback chain.
        /// Greater the value, more priority it has.
        /// </param>
        public static void AddListener<E>(IEventReceiver _listener, int _priority = 0)
        where E : Event {
            AddListener<E>( _listener, null, string.Empty, _priority );
        }

        public static void AddListener<E>(IEventReceiver _listener, EventReceiverPredicate<E> _predicate, int _priority = 0)
        where E : Event {
            AddListener<E>( _listener, _predicate, string.Empty, _priority );
        }

        public static void AddListener<E>(IEventReceiver _listener, string _eventType, int _priority = 0)
        where E : Event {
            AddListener<E>( _listener, null, _eventType, _priority );
        }

        public static void AddListener<E>(IEventReceiver _listener, EventReceiverPredicate<E> _predicate, string _eventType, int _priority = 0)
        where E : Event {
            // Set a default predicate
            if( _predicate == null ) {
                _predicate = (E ev) => { return true; };
            }

            EventReceiver<E> receiver = CreateReceiver( _listener, _predicate, _eventType );

            // The dispatcher holds the wrapping receiver, not _listener; removal by _listener
            // works only if the dispatcher matches wrappers to the object they wrap.
            s_dispatcher.AddListener( receiver, _priority );

            m_eventTypesByListener.Add( _listener, typeof(E) );
        }

        public static void AddListener(IEventReceiver _listener, int _priority = 0) {
            AddListener<Event>( _listener, _priority );
        }

        public static void AddListener<E>(EventReceiverCallback<E> _callback, EventReceiverPredicate<E> _predicate, string _eventType, int _priority = 0)
        where E : Event {
            // Set a default predicate
            if( _predicate == null ) {
                _predicate = (E ev) => { return true; };
            }

            EventReceiver<E> receiver = CreateReceiver( _callback, _predicate, _eventType );

            // Add throws on a callback that is already registered, as ListenOnce does; it runs
            // first so a rejected callback leaves no other state behind.
            s_receiversByCallback.Add( _callback, receiver );

            s_dispatcher.AddListener( receiver, _priority );

            m_eventTypesByListener.Add( _callback, typeof(E) );
        }

        public static void AddListener<E>(EventReceiverCallback<E> _callback, int _priority = 0)
        where E : Event {
            AddListener<E>( _callback, null, string.Empty, _priority );
        }

        public static void AddListener<E>(EventReceiverCallback<E> _callback, EventReceiverPredicate<E> _predicate, int _priority = 0)
        where E : Event {
            AddListener<E>( _callback, _predicate, string.Empty, _priority );
        }

        public static void AddListener<E>(EventReceiverCallback<E> _callback, string _eventType, int _priority = 0)
        where E : Event {
            AddListener<E>( _callback, null, _eventType, _priority );
        }

        public static void AddListener(EventReceiverCallback<Event> _callback, int _priority = 0) {
            AddListener<Event>( _callback, _priority );
        }
        #endregion

        #region OneTime Callback Registration
        public static void ListenOnce<E>(IEventReceiver _listener, EventReceiverPredicate<E> _predicate = null, string _eventType = "", int _priority = 0)
        where E : Event {
            // Set a default predicate
            if( _predicate == null ) {
                _predicate = (E ev) => { return true; };
            }

            // The removal action runs only after the listener has been notified and the predicate
            // has passed, so non-matching events leave it registered.
            EventReceiver<E> receiver = CreateReceiver( _listener, _predicate, _eventType, () => {
                // Schedule the removal of the listener
                // This CANNOT be done inside the callback because of the way
                // C# handles scoping on these.. can't access the receiver from
                // within the callback
                RemoveListener<E>( _listener );
            });

            s_dispatcher.AddListener( receiver, _priority );

            m_eventTypesByListener.Add( _listener, typeof(E) );
        }

        public static void ListenOnce<E>(EventReceiverCallback<E> _cb, EventReceiverPredicate<E> _predicate = null, string _eventType = "", int _priority = 0)
        where E : Event {
            // Set a default predicate
            if( _predicate == null ) {
                _predicate = (E ev) => { return true; };
            }

            EventReceiver<E> receiver = CreateReceiver( _cb, _predicate, _eventType, () => {
                // Schedule the removal of the listener
                // This CANNOT be done inside the callback because of the way
                // C# handles scoping on these.. can't access the receiver from
                // within the callback
                RemoveListener<E>( _cb );
            });

            // Add throws on a callback that is already registered, before any other state changes.
            s_receiversByCallback.Add( _cb, receiver );

            s_dispatcher.AddListener( receiver, _priority );

            m_eventTypesByListener.Add( _cb, typeof(E) );
        }
        #endregion

        #region Listener Removal
        /// <summary>
        /// Removes the event listener on all callback types.
        /// </summary>
        /// 
        /// <param name="_listener">
        /// Event receiver to be removed.
        /// </param>
        public static void RemoveListener(IEventReceiver _listener) {
            RemoveListener<Event>( _listener );
        }

        /// <summary>
        /// Removes the event listener on a given callback type.
        /// </summary>
        /// 
        /// <param name="_listener">
        /// Event receiver to be removed.
        /// </param>
        public static void RemoveListener<E>(IEventReceiver _listener)
        where E : Event {
            s_dispatcher.RemoveListener( _listener );

            // Removing as the base Event clears every recorded class for the listener; a subclass
            // clears only its own class. The dispatcher entry is removed in both cases.
            if( typeof(E) == typeof(Event) ) {
                m_eventTypesByListener.Remove( _listener );
            } else {
                m_eventTypesByListener.Remove( _listener, typeof(E) );
            }
        }

        /// <summary>
        /// Removes the event listener on all callback types.
        /// </summary>
        /// 
        /// <param name="_callback">
        /// Callback delegate to be removed.
        /// </param>
        public static void RemoveListener(EventReceiverCallback<Event> _callback) {
            RemoveListener<Event>( _callback );
        }

        /// <summary>
        /// Removes the event listener on a given callback type.
        /// </summary>
        /// 
        /// <param name="_callback">
        /// Callback delegate to be removed.
        /// </param>
        public static void RemoveListener<E>(EventReceiverCallback<E> _callback)
        where E : Event {
            IEventReceiver receiver = GetReceiverForCallback( _callback );
            // A callback that was never registered still has its class records cleared, without
            // error.
            if( receiver != null ) {
                s_dispatcher.RemoveListener( receiver );
                s_receiversByCallback.Remove( _callback );
            }

            if( typeof(E) == typeof(Event) ) {
                m_eventTypesByListener.Remove( _callback );
            } else {
                m_eventTypesByListener.Remove( _callback, typeof(E) );
            }
        }
        #endregion

        #region Listener queries
        /// <summary>
        /// Determines whether the EventDispatcher listens to a given receiver for any event type.
        /// </summary>
        /// 
        /// <returns>
        /// <c>true</c> if the given receiver has been added as listener for any type; otherwise, <c>false</c>.
        /// </returns>
        /// 
        /// <param name="_listener">
        /// Event receiver object to be inspected.
        /// </param>
        public static bool HasListener(IEventReceiver _listener) {
            return HasListener<Event>( _listener );
        }

        /// <summary>
        /// Determines whether the EventDispatcher listens to a given event receiver on a given callback type.
        /// </summary>
        /// 
        /// <returns>
        /// <c>true</c> if the given receiver has been added as a listener of the given type; otherwise, <c>false</c>.
        /// </returns>
        /// 
        /// <param name="_listener">
        /// Event receiver object to be inspected.
        /// </param>
        public static bool HasListener<E>(IEventReceiver _listener)
        where E : Event {
            // A listener registered for the base Event counts as listening to every subclass.
            return s_dispatcher.HasListener( _listener ) && (m_eventTypesByListener.ContainsValue( _listener, typeof(E) ) || m_eventTypesByListener.ContainsValue( _listener, typeof(Event) ));
        }
        #endregion

        #region Helper Methods
        private static IEventReceiver GetReceiverForCallback<E>(EventReceiverCallback<E> _callback)
        where E : Event {
            IEventReceiver receiver;
            if( !s_receiversByCallback.TryGetValue( _callback, out receiver ) ) {
                return null;
            }

            return receiver;
        }

        private static EventReceiver<E> CreateReceiver<E>(IEventReceiver _listener, EventReceiverPredicate<E> _predicate, string _eventType = "", Action _onDispatch = null)
        where E : Event {
            // A no-op default lets the receiver call it without a null check.
            if( _onDispatch == null ) { _onDispatch = delegate () {}; }

            EventReceiver<E> receiver = new EventReceiver<E>(
            delegate(E ev) {
                // Check type first so we never invoke the predicate if the
                // events don't concern it
                if( ev.type == _eventType || _eventType == string.Empty ) {
                    if( _predicate.Invoke( ev ) ) {
                        _listener.notify( ev );
                        // Runs after notify, so a one-time listener is removed only once its
                        // handler has finished.
                        _onDispatch.Invoke();
                    }
                }
            }, _eventType
            );

            return receiver;
        }

        private static EventReceiver<E> CreateReceiver<E>(EventReceiverCallback<E> _cb, EventReceiverPredicate<E> _predicate, string _eventType = "", Action _onDispatch = null)
        where E : Event {
            if( _onDispatch == null ) { _onDispatch = delegate () {}; }

            EventReceiver<E> receiver = new EventReceiver<E>(
            delegate(E ev) {
                // Check type first so we never invoke the predicate if the
                // events don't concern it
                if( ev.type == _eventType || _eventType == string.Empty ) {
                    if( _predicate.Invoke( ev ) ) {
                        _cb.Invoke( ev );
                        // Runs after the callback, so a one-time callback is removed only once it
                        // has finished.
                        _onDispatch.Invoke();
                    }
                }
            }, _eventType
            );

            return receiver;
        }
        #endregion

        #region Event Dispatching
        /// <summary>
        /// Dispatching the specified event to the listeners.
        /// </summary>
        /// <param name="_event">_Event.</param>
        public static void DispatchEvent(Event _event) {
            s_dispatcher.DispatchEvent( _event );
        }
        #endregion

        #region Dispatch Timeout
        public static TickReceiver ScheduleDispatch(Event _event, TimeSpan _delay) {
            // The event object is captured now and dispatched later as it stands at that moment.
            return TickHelper.SetTimeout( _delay, (dt)=> DispatchEvent( _event ) );
        }

        public static TickReceiver ScheduleDispatch(Event _event, float _delaySec) {
            return TickHelper.SetTimeout( _delaySec, (dt)=> DispatchEvent( _event ) );
        }

        /// <summary>
        /// Cancels a dispatch scheduled with one of the ScheduleDispatch methods.
        /// </summary>
        /// <param name="_receiver">The scheduled dispatch to be cancelled.</param>
        public static void CancelScheduledDispatch(TickReceiver _receiver) {
            TickHelper.RemoveReceiver( _receiver );
        }
        #endregion
    }
}
