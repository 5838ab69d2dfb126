using System.Reflection;

public static class ObjectExtensions
{
    /// <summary>
    /// Copies every public instance property that has both a public getter and setter from source
    /// onto target, using the static type T, so properties that exist only on a derived runtime
    /// type are not copied.
    /// </summary>
    public static void UpdateFrom<T>(this T target, T source)
    {
        // A null on either side makes the call a no-op rather than an error.
        if (target == null || source == null) return;

        var properties = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

        foreach (var prop in properties)
        {
            if (prop.GetIndexParameters().Length != 0) continue; // Ignora indexers

            var setMethod = prop.GetSetMethod(nonPublic: false);
            if (setMethod == null) continue; // No se puede setear

            var getMethod = prop.GetGetMethod(nonPublic: false);
            if (getMethod == null) continue; // No se puede leer

            // Each property is copied independently; a failing getter or setter skips only that
            // property and the rest still copy.
            try
            {
                var value = prop.GetValue(source);
                // Values are assigned as-is, so reference-typed properties end up shared between
                // source and target.
                prop.SetValue(target, value);
            }
            catch
            {
                // Ignora errores de conversión o propiedades sólo lectura, etc.
            }
        }
    }
}
