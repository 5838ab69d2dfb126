using System;
using System.IO;
using Serilog;
using Serilog.Events;

namespace track.infrastructure.logging;

/// <summary>
/// Configuração estática do Serilog para uso em qualquer projeto.
/// Escreve no output do projeto que está a correr.
/// Basta chamar AppLog.Log.Debug / Info / Warn / Error e AppLog.ServiceLog para o log de serviço.
/// </summary>
public static class AppLog
{
    /// <summary>
    /// Guards the one-time build of the Serilog logger; paired with the volatile-free double check
    /// in EnsureConfigured so only one thread creates it.
    /// </summary>
    private static readonly object _initLock = new object();
    private static bool _configured;
    private static LogEventLevel _minimumLevel = LogEventLevel.Information;
    /// <summary>
    /// Zero or negative means no size limit: both fileSizeLimitBytes becomes null and
    /// rollOnFileSizeLimit becomes false.
    /// </summary>
    private static long _fileSizeLimitBytes = 100L * 1024 * 1024; // 100 MB
    /// <summary>
    /// Only values above 0 are accepted by SetRetainedFileCountLimit; otherwise this default stays.
    /// </summary>
    private static int _retainedFileCountLimit = 10; // manter no máximo 10 ficheiros (rodar quando chegar ao limite)

    /// <summary>
    /// Both stay null until EnsureConfigured runs, so always read them through the Log and
    /// ServiceLog properties.
    /// </summary>
    private static IStaticLog _log;
    private static IStaticLog _serviceLog;

    /// <summary>Indica se o logger Serilog já foi configurado (evita overhead em níveis de diagnóstico quando desligado).</summary>
    internal static bool IsLoggerConfigured => _configured;

    public static IStaticLog Log
    {
        get
        {
            EnsureConfigured();
            return _log;
        }
    }

    /// <summary>Log de serviço/endpoints – escreve nos mesmos ficheiros, com SourceContext "ServiceLog". Usar: AppLog.ServiceLog.Info(...) e AppLog.ServiceLog.Error(...).</summary>
    public static IStaticLog ServiceLog
    {
        get
        {
            EnsureConfigured();
            return _serviceLog;
        }
    }

    /// <summary>
    /// Fecha e faz flush dos logs. Chamar no final da aplicação (ex.: ao terminar Main).
    /// </summary>
    public static void CloseAndFlush()
    {
        // Before configuration there is no logger of ours to flush, so the call is skipped.
        if (_configured)
            Serilog.Log.CloseAndFlush();
    }

    /// <summary>Define o nível mínimo de log. Chamar no início da app, antes do primeiro uso do log.</summary>
    public static void SetMinimumLevel(LogEventLevel level)
    {
        // Ignored once the logger exists; the level is read only when the configuration is built,
        // so later changes would have no effect.
        if (!_configured)
            _minimumLevel = level;
    }

    /// <summary>Tamanho máximo de cada ficheiro de log em bytes. 0 = sem limite (nunca rodar por tamanho). Por omissão: 100 MB.</summary>
    public static void SetFileSizeLimitBytes(long bytes)
    {
        if (!_configured)
            _fileSizeLimitBytes = bytes;
    }

    /// <summary>Número máximo de ficheiros de log a manter (rodar quando chegar ao limite). Tem de ser maior que 0; por omissão 10. Ficheiros antigos são apagados.</summary>
    public static void SetRetainedFileCountLimit(int count)
    {
        if (!_configured && count > 0)
            _retainedFileCountLimit = count;
    }

    private static Func<string>? _clienteIdProvider;

    /// <summary>Define um provider do ClienteId. Quando definido, o logger enriquece automaticamente TODOS os logs com o ClienteId actual e cria ficheiros separados por cliente; sem ClienteId, escreve no ficheiro por omissão.</summary>
    public static void SetClienteIdProvider(Func<string>? provider)
    {
        // Can be set or replaced at any time, before or after configuration, because the enricher
        // reads it on every event.
        _clienteIdProvider = provider;
    }

    /// <summary>Adiciona o ClienteId ao contexto do log (para chamadas async que saltam o middleware).</summary>
    public static IDisposable PushClienteContext(string? clienteId)
    {
        EnsureConfigured();
        // An empty id is pushed as null so it maps to the default file instead of a folder named
        // by an empty string.
        var id = string.IsNullOrEmpty(clienteId) ? null : clienteId;
        // The caller must dispose the result to remove the property; until then it applies to the
        // current async flow.
        return Serilog.Context.LogContext.PushProperty("ClienteId", id, destructureObjects: false);
    }

    internal static string? GetCurrentClienteId()
    {
        try
        {
            // A throwing provider must not break logging, so any exception yields null and the
            // event goes to the default file.
            return _clienteIdProvider?.Invoke();
        }
        catch
        {
            return null;
        }
    }

    private static void EnsureConfigured()
    {
        if (_configured) return;
        lock (_initLock)
        {
            // Second check inside the lock: another thread may have finished configuring while
            // this one waited.
            if (_configured) return;

            // Usa o BaseDirectory da app (output do projeto que está a correr)
            var baseDir = AppContext.BaseDirectory ?? Directory.GetCurrentDirectory() ?? ".";
            const string outputTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Level:u3}] {Message:lj}{NewLine}{Exception}";

            // Escreve no output do projeto: Logs/log_.txt quando não há ClienteId.
            // Map por ClienteId: um ficheiro por cliente em Logs/{ClienteId}/log_.txt, criado apenas quando esse cliente tiver logs.
            try
            {
                // Replaces the global Serilog logger, including one set earlier by SerilogLogger's
                // constructor.
                Serilog.Log.Logger = new LoggerConfiguration()
                    .MinimumLevel.Is(_minimumLevel)
                    .Enrich.FromLogContext()
                    .Enrich.With(new ClienteIdEnricher())
                    .WriteTo.Map("ClienteId", (string?)null, (clienteId, wt) =>
                    {
                        string path;
                        // Events without ClienteId use the Map default key null and land in
                        // Logs/log_.txt.
                        if (string.IsNullOrEmpty(clienteId))
                        {
                            path = Path.Combine(baseDir, "Logs", "log_.txt");
                        }
                        else
                        {
                            // The ClienteId becomes a folder name, so its text goes straight into
                            // the path.
                            path = Path.Combine(baseDir, "Logs", clienteId, "log_.txt");
                        }
                        wt.File(
                            path,
                            outputTemplate: outputTemplate,
                            flushToDiskInterval: TimeSpan.FromSeconds(1),
                            fileSizeLimitBytes: _fileSizeLimitBytes > 0 ? _fileSizeLimitBytes : null,
                            rollingInterval: RollingInterval.Day,
                            rollOnFileSizeLimit: _fileSizeLimitBytes > 0,
                            retainedFileCountLimit: _retainedFileCountLimit);
                    })
                    .CreateLogger();
            }
            catch (FileNotFoundException)
            {
                // Fallback: escreve apenas no ficheiro por omissão
                var defaultPath = Path.Combine(baseDir, "Logs", "log_.txt");
                Serilog.Log.Logger = new LoggerConfiguration()
                    .MinimumLevel.Is(_minimumLevel)
                    .Enrich.FromLogContext()
                    .Enrich.With(new ClienteIdEnricher())
                    .WriteTo.File(
                        defaultPath,
                        outputTemplate: outputTemplate,
                        flushToDiskInterval: TimeSpan.FromSeconds(1),
                        fileSizeLimitBytes: _fileSizeLimitBytes > 0 ? _fileSizeLimitBytes : null,
                        rollingInterval: RollingInterval.Day,
                        rollOnFileSizeLimit: _fileSizeLimitBytes > 0,
                        retainedFileCountLimit: _retainedFileCountLimit)
                    .CreateLogger();
            }

            // Wraps the logger built above, so both wrappers share the same sinks and files.
            _log = new SerilogStaticLog(Serilog.Log.Logger);
            _serviceLog = new SerilogStaticLog(Serilog.Log.ForContext("SourceContext", "ServiceLog"));

            // Set last so other threads never see _configured true while _log or _serviceLog are
            // still null.
            _configured = true;
        }
    }
}
