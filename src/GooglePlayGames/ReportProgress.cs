/*
 * Callback signature reporting progress for an id, answering success through a bool.
 */
using System;

namespace GooglePlayGames
{
  internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
