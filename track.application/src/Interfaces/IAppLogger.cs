using System;

namespace track.application.Interfaces
{
    /// <summary>Logging as the application layer asks for it; T names the project that logs.</summary>
    public interface IAppLogger<T>
    {
        void LogInfo(string message);
        void LogWarning(string message);
        void LogError(string message, Exception? ex = null);
        void SetClienteContext(string clienteId);
    }
}
