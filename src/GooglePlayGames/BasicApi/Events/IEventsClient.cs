/*
 * Declares event access: fetches answer via callbacks carrying a ResponseStatus and honour a
 * DataSource; IncrementEvent adds unsigned steps without reporting back.
 */
using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
  /// <summary>
  /// Access data about events.
  /// </summary>
  public interface IEventsClient
  {
    void FetchAllEvents(DataSource source,
                        Action<ResponseStatus, List<IEvent>> callback);

    void FetchEvent(DataSource source, string eventId,
                    Action<ResponseStatus, IEvent> callback);

    void IncrementEvent(string eventId, uint stepsToIncrement);
  }
}
