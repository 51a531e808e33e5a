using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Fetch results arrive only through the callback together with a ResponseStatus.
    /// IncrementEvent has no callback and returns before the server sees it. Steps are uint, so an
    /// event can never be decremented.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Load a list of all events visible to the current player.
        /// </summary>
        /// <param name="source">The source of the event data. </param>
        /// <param name="callback">The callback to call when the data is loaded.</param>
        void FetchAllEvents(DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Retrieve a specific event.
        /// </summary>
        /// <param name="source">The source of the event data. </param>
        /// <param name="eventId">The identifier of the event to load</param>
        /// <param name="callback">The callback to receive the data.</param>
        void FetchEvent(DataSource source, string eventId,
            Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increment the specified event by a specific number of steps.
        /// This method does not have a callback as it will enqueue the
        /// event in local storage and send it to the server asynchornously.
        /// </summary>
        /// <param name="eventId">The event identifier to increment</param>
        /// <param name="stepsToIncrement">The number of steps to increment by.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
