using System.Drawing;
using System.IO;

namespace time.track.logic
{
    public static class DrawingBridge
    {
        /// <summary>
        /// Converte bytes para GAC.System.Drawing.Image
        /// </summary>
        /// <remarks>
        /// Apenas para compatibilidade com o formato OUC. Nunca usar os objetos que é devolvem para manipular imagens!
        /// The intermediate stream is left open, as the image reads from it for as long as the image lives.
        ///</remarks>
        public static Image ToGacImageFromBytes(this byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            return Image.FromStream(new MemoryStream(bytes));
        }

        /// <summary>
        /// Converte bytes para GAC.System.Drawing.Bitmap
        /// </summary>
        /// <remarks>
        /// Apenas para compatibilidade com o formato OUC. Nunca usar os objetos que é devolvem para manipular imagens!
        /// The intermediate stream is left open, as the image reads from it for as long as the image lives.
        ///</remarks>
        public static Bitmap ToCommonBitmap(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
                return null;
            return new Bitmap(new MemoryStream(bytes));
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
            return commonBitmap;
        }
    }
}
