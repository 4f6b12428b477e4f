/*
 * Contract for fetching one or all events through callbacks that receive a ResponseStatus.
 */
namespace GooglePlayGames.BasicApi.Events
{

    using System;
    using System.Collections.Generic;

    public interface IEventsClient
    {

        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// The uint step count rules out negative increments.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
