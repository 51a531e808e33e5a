/*
 * Delegate that reports a progress value for an identifier and passes success to a callback.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    delegate void ReportProgress(String id, double progress, Action<bool> callback);
}
