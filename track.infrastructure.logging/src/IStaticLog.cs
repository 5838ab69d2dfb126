using System;

namespace track.infrastructure.logging;

/// <summary>
/// Interface de logging estático configurável.
/// </summary>
public interface IStaticLog
{
    void Debug(string message);
    void Info(string message);
    void Warn(string message);
    /// <summary>
    /// ex is optional so callers can log an error with no exception.
    /// </summary>
    void Error(string message, Exception? ex = null);
}
