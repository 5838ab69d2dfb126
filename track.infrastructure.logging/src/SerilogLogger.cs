/*
 * Adapts IAppLogger<T> to Serilog. The constructor installs a default global logger only while
 * AppLog reports none, and each log call goes through AppLog.Log, which configures AppLog on its
 * first use.
 */
using System;
using System.IO;
using Serilog;
using Serilog.Events;
using track.application.Interfaces;

namespace track.infrastructure.logging;

/// <summary>
/// Implementação genérica de IAppLogger usando Serilog.
/// </summary>
/// <typeparam name="T">Tipo para identificar o projeto (ex: track.api.Program)</typeparam>
public class SerilogLogger<T> : IAppLogger<T>
{
    public SerilogLogger()
    {
        // Se o AppLog estático ainda não configurou o Serilog, configurar aqui com valores por omissão
        if (!AppLog.IsLoggerConfigured)
        {
            var baseDir = AppContext.BaseDirectory ?? Directory.GetCurrentDirectory() ?? ".";
            const string outputTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Level:u3}] {Message:lj}{NewLine}{Exception}";
            // This cap applies to each file. With rollOnFileSizeLimit false, Serilog stops writing
            // to a file that reaches it until the next day's file, rather than starting another.
            const long maxSizeBytes = 1024L * 1024 * 1024; // 1 GB

            Serilog.Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .Enrich.FromLogContext()
                .Enrich.With(new ClienteIdEnricher())
                .WriteTo.Map("ClienteId", (string?)null, (clienteId, wt) =>
                {
                    // Map keeps one file sink per ClienteId value, and events without one write to
                    // Logs/log_.txt.
                    string path;
                    if (string.IsNullOrEmpty(clienteId))
                    {
                        path = Path.Combine(baseDir, "Logs", "log_.txt");
                    }
                    else
                    {
                        path = Path.Combine(baseDir, "Logs", clienteId, "log_.txt");
                    }
                    wt.File(
                        path,
                        outputTemplate: outputTemplate,
                        flushToDiskInterval: TimeSpan.FromSeconds(1),
                        fileSizeLimitBytes: maxSizeBytes,
                        rollingInterval: RollingInterval.Day,
                        rollOnFileSizeLimit: false,
                        retainedFileCountLimit: 31);
                })
                .CreateLogger();
        }
    }

    // Implementação de IAppLogger
    public void LogInfo(string message) => AppLog.Log.Info(message);
    public void LogWarning(string message) => AppLog.Log.Warn(message);
    public void LogError(string message, Exception? ex = null) => AppLog.Log.Error(message, ex);

    public void SetClienteContext(string clienteId)
    {
        // FromLogContext runs before ClienteIdEnricher, whose AddPropertyIfAbsent keeps this
        // pushed value over the provider's. The returned handle is discarded, so the property
        // stays for the rest of the current async flow.
        Serilog.Context.LogContext.PushProperty("ClienteId", clienteId, destructureObjects: false);
    }
}
