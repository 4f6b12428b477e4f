/*
 * Reports progress for an id; the callback receives a bool.
 */
namespace GooglePlayGames
{
    using System;

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
