using Serilog.Core;
using Serilog.Events;

namespace track.infrastructure.logging;

/// <summary>
/// Enricher que adiciona ClienteId a cada evento de log, consultando o provider configurado.
/// </summary>
internal sealed class ClienteIdEnricher : ILogEventEnricher
{
    public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
    {
        // Runs per event; an empty id adds nothing, leaving the Map sink to pick the default file.
        var clienteId = AppLog.GetCurrentClienteId();
        if (string.IsNullOrEmpty(clienteId))
            return;

        var property = propertyFactory.CreateProperty("ClienteId", clienteId, destructureObjects: false);
        // A ClienteId already pushed with PushClienteContext wins over the provider's value.
        logEvent.AddPropertyIfAbsent(property);
    }
}
