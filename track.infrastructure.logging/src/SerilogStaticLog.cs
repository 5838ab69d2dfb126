/*
 * Forwards IStaticLog calls to a Serilog ILogger, mapping Info and Warn to Information and
 * Warning. AppLog builds one over the global logger and one tagged with SourceContext ServiceLog.
 */
using System;
using Serilog;

namespace track.infrastructure.logging;

/// <summary>
/// Wrapper de logging que usa Serilog (estático ou injetado).
/// </summary>
internal class SerilogStaticLog : IStaticLog
{
    private readonly ILogger _logger;

    public SerilogStaticLog(ILogger logger)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public void Debug(string message) => _logger.Debug(message);
    public void Info(string message) => _logger.Information(message);
    public void Warn(string message) => _logger.Warning(message);
    public void Error(string message, Exception? ex = null) => _logger.Error(ex, message);
}
