using System;

namespace ValleRia.Events {

/// <summary>
/// A Delegate type for referencing the method that is invoked 
/// upon the firing of an event.
/// </summary>
/// <param name="_ev">An Event object the fired the event.</param>
public delegate void EventReceiverCallback<E> (E _ev) where E : Event;


/// <summary>
/// A function that a callback function will use to determine if certain criteria are meet.
/// <returns>true if the criteria are met, false otherwise</returns>
public delegate bool EventReceiverPredicate<E> (E _ev) where E : Event;



/// <summary>
/// A critera function beased solely on values obtained outside of the function.
/// </summary>
public delegate bool EventReceiverWaitPredicate ();

}	// ValleRia.Events
