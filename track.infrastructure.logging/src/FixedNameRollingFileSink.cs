using System;
using System.IO;
using System.Text;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting;
using Serilog.Formatting.Display;

namespace track.infrastructure.logging;

/// <summary>
/// Sink que escreve num ficheiro fixo (ex.: log.txt). Quando o dia muda (meia-noite), renomeia o ficheiro
/// acrescentando a data (yyyyMMdd) ao nome e cria um novo log.txt.
/// </summary>
internal sealed class FixedNameRollingFileSink : ILogEventSink, IDisposable
{
    private readonly string _path;
    private readonly ITextFormatter _formatter;
    private readonly TimeSpan _flushInterval;
    private readonly object _lock = new();
    private StreamWriter? _writer;
    private bool _disposed;
    /// <summary>
    /// Local calendar date of the open file; a later DateTime.Today triggers the daily roll.
    /// </summary>
    private DateTime _fileDate;
    private DateTime _lastFlush;
    private const string DefaultOutputTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Level:u3}] {Message:lj}{NewLine}{Exception}";

    public FixedNameRollingFileSink(string path, string? outputTemplate = null, TimeSpan? flushInterval = null)
    {
        _path = path ?? throw new ArgumentNullException(nameof(path));
        _formatter = new MessageTemplateTextFormatter(outputTemplate ?? DefaultOutputTemplate, null);
        _flushInterval = flushInterval ?? TimeSpan.FromSeconds(1);
        _fileDate = DateTime.Today;
        _lastFlush = DateTime.UtcNow;
        EnsureDirectory();
        _writer = OpenWriter();
    }

    public void Emit(LogEvent logEvent)
    {
        if (logEvent == null) return;
        lock (_lock)
        {
            // Set by Dispose, so late events are dropped instead of throwing.
            if (_disposed) return;

            if (DateTime.Today > _fileDate)
                RollToNewDay();
            // Null while the new day's file could not be opened; the roll is tried again on the next event.
            if (_writer == null) return;

            _formatter.Format(logEvent, _writer);
            // Every event is flushed right away, so the interval check below only adds a second
            // flush.
            _writer.Flush();

            if (_flushInterval > TimeSpan.Zero && (DateTime.UtcNow - _lastFlush) >= _flushInterval)
            {
                _writer.Flush();
                _lastFlush = DateTime.UtcNow;
            }
        }
    }

    private void RollToNewDay()
    {
        try
        {
            _writer?.Dispose();
            _writer = null;

            if (File.Exists(_path))
            {
                var dir = Path.GetDirectoryName(_path)!;
                // The date is appended after the extension, e.g. log.txt on 5 March 2024 becomes
                // log.txt20240305.
                var archiveName = Path.GetFileName(_path) + _fileDate.ToString("yyyyMMdd");
                var archivePath = Path.Combine(dir, archiveName);
                // Throws if that archive name already exists; the catch below then keeps appending
                // to the same file.
                File.Move(_path, archivePath);
            }
        }
        catch (Exception)
        {
            // Se o rename falhar (ex.: ficheiro em uso), continuar e tentar abrir de qualquer forma
        }
        // Taken from the clock again instead of adding a day, so after several idle days the date
        // jumps straight to today.
        try
        {
            _writer = OpenWriter();
            _fileDate = DateTime.Today;
        }
        catch (IOException)
        {
            // Ficheiro em uso: a data mantém-se para tentar de novo no próximo evento
        }
    }

    private void EnsureDirectory()
    {
        var dir = Path.GetDirectoryName(_path);
        if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
            Directory.CreateDirectory(dir);
    }

    private StreamWriter OpenWriter()
    {
        // Append keeps earlier content after a restart; FileShare.Read lets others read the log
        // while it is written.
        var stream = new FileStream(_path, FileMode.Append, FileAccess.Write, FileShare.Read);
        return new StreamWriter(stream, Encoding.UTF8) { AutoFlush = false };
    }

    public void Dispose()
    {
        lock (_lock)
        {
            _disposed = true;
            _writer?.Dispose();
            _writer = null;
        }
    }
}
