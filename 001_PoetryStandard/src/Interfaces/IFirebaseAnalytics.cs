/*
 * Contract for logging analytics events and reporting caught exceptions under a tag.
 */
using System;

namespace PoetryStandard.Interfaces
{
    public interface IFirebaseAnalytics
    {
        void LogEvent(string Message);
        void ReportCrash(string tag, Exception ex);
    }
}
