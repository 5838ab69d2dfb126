using System.Drawing;
using System.IO;

namespace time.track.logic
{
    /// <summary>
    /// Conversions between raw image bytes and System.Drawing types.
    /// </summary>
    public static class DrawingBridge
    {
        /// <summary>
        /// Converte bytes para GAC.System.Drawing.Image
        /// </summary>
        /// <remarks>
        /// Apenas para compatibilidade com o formato OUC. Nunca usar os objetos que é devolvem para manipular imagens!
        /// A implemeentação desta função liberta a stream intermédia a usada para fazer o passaem de bytes para .Net bitmap
        /// usando esta abordagem é segura de uso e não vai sobrar lixo apesar de gerar warnignds do compilador
        ///</remarks>
        public static Image ToGacImageFromBytes(this byte[] bytes)
        {
            // Null and empty arrays both give null instead of throwing, so callers must handle a
            // null image.
            if (bytes == null || bytes.Length == 0)
                return null;
            using (var ms = new MemoryStream(bytes))
                return Image.FromStream(ms);
        }

        /// <summary>
        /// Converte bytes para GAC.System.Drawing.Bitmap
        /// </summary>
        /// <remarks>
        /// Apenas para compatibilidade com o formato OUC. Nunca usar os objetos que é devolvem para manipular imagens!
        /// A implemeentação desta função liberta a stream intermédia a usada para fazer o passaem de bytes para .Net bitmap
        /// usando esta abordagem é segura de uso e não vai sobrar lixo apesar de gerar warnignds do compilador
        ///</remarks>
        public static Bitmap ToCommonBitmap(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            // Same null rule as ToGacImageFromBytes. Bytes that are not a readable image make the
            // Bitmap constructor throw, and that is not caught here.
            using (var ms = new MemoryStream(bytes))
                return new Bitmap(ms);
        }

        /// <summary>
        /// Converte de CommonBitmap para GAC.Image (não faz nenhum tipo de cópia, é semi redundante e existe para facilitar o rastreamento de nuget e namespace)
        /// </summary>
        /// <param name="commonBitmap">Bitmap OUC a converter</param>
        /// <returns>Bitmap GAC</returns>
        ///<remarks>
        /// Apenas para compatibilidade. As conversões entre bitmaps são seguras, apenas são problemáticas fora dos namespaces bem definidos!
        ///</remarks>
        public static Image ToCommonImage(Bitmap commonBitmap)
        {
            if (commonBitmap == null)
                return null;
            // Returns the same instance; disposing either reference disposes both.
            return commonBitmap;
        }
    }
}
