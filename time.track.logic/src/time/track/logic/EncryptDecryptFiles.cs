/*
 * Applies a repeating-key XOR to strings and byte arrays, using one key held in a static field and
 * shared by the whole process. String encoding XORs each character and then wraps the result as
 * Base64 of its UTF-16 bytes. Decoding undoes the Base64 first and then XORs again, which restores
 * the text because XOR with the same key is its own inverse. The static Encode and Decode load the
 * key from BrandingItens.dll in the given folder when no key is set yet, and both constructors
 * overwrite the shared key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;


namespace time.track.logic
{
    public class EncryptDecryptFiles
    {
        /// <summary>
        /// Shared by every instance and by the static methods; whichever constructor or setter ran
        /// last decides the key used everywhere.
        /// </summary>
        private static byte[] _Keys;
        public static byte[] Keys
        {
            get
            {
                return _Keys;
            }
            set
            {
                _Keys = value;  
            }
        }

        /// <summary>
        /// Fills the shared key with 1024 random bytes, replacing any key already loaded, so data
        /// encoded with an earlier key no longer decodes.
        /// </summary>
        public EncryptDecryptFiles()
        {
            RandomNumberGenerator rnd = RandomNumberGenerator.Create();
            _Keys = new byte[1024];

            rnd.GetBytes(_Keys);
        }

        /// <summary>
        /// The given array becomes the shared key by reference, for all instances and static calls.
        /// </summary>
        public EncryptDecryptFiles(byte[] pKeys)
        {
            _Keys = pKeys;
        }

        public static String Encode(String pText, string path)
        {
            if (!path.EndsWith("\\"))
            {
                path += "\\";
            }
            // The file is read only while no key is set; a key already set by a constructor or the
            // Keys setter takes precedence.
            if (_Keys == null && File.Exists(path + "BrandingItens.dll"))
            {
                _Keys = File.ReadAllBytes(path + "BrandingItens.dll");
            }
            return Convert(pText, Sentido.OriginalFinal);
        }

        public static String Decode(String pText, string path)
        {
            if (!path.EndsWith("\\"))
            {
                path += "\\";
            }
            if (_Keys == null && File.Exists(path + "BrandingItens.dll"))
            {
                _Keys = File.ReadAllBytes(path + "BrandingItens.dll");
            }
            return Convert(pText, Sentido.FinalOriginal);
        }
        public Byte[] EncodeObj(Byte[] pObj)
        {
            return ConvertObj(pObj);
        }

        /// <summary>
        /// Same operation as EncodeObj, since applying the XOR a second time restores the input.
        /// </summary>
        public Byte[] DecodeObj(Byte[] pObj)
        {
            return ConvertObj(pObj);
        }

        /// <summary>
        /// Key bytes are reused cyclically: with a 3-byte key, characters 0 to 4 use key bytes 0,
        /// 1, 2, 0, 1. Each character is XORed with a single key byte, so only its low 8 bits
        /// change.
        /// </summary>
        private static String Convert(String pText, Sentido pSentido)
        {
            String v_Ret;

            try
            {
                if (pSentido == Sentido.FinalOriginal)
                {
                    pText = DecodeFrom64(pText);
                }

                int v_Pos_Ch;
                Int32 v_Pos_Ks = 0;

                char[] v_TextC = pText.ToCharArray();
                char[] v_Ret_2 = new char[v_TextC.Length];

                for (v_Pos_Ch = 0; v_Pos_Ch < v_TextC.Length; v_Pos_Ch++)
                {
                    v_Ret_2[v_Pos_Ch] = (char)(_Keys[v_Pos_Ks] ^ v_TextC[v_Pos_Ch]);
                    if (v_Pos_Ks < _Keys.Length - 1)
                    {
                        v_Pos_Ks++;
                    }
                    else
                    {
                        v_Pos_Ks = 0;
                    }
                }

                v_Ret = new string(v_Ret_2);

                if (pSentido == Sentido.OriginalFinal)
                {
                    v_Ret = EncodeTo64(v_Ret);
                }

            }
            catch (Exception)
            {
                // Any failure, such as no key loaded or input that is not valid Base64, returns an
                // empty string instead of throwing.
                v_Ret = "";
            }
            return v_Ret;
        }
        public Byte[] ConvertObj(Byte[] pObject)
        {
            Byte[] v_Ret;

            try
            {

                int v_Pos_Ch;
                Int32 v_Pos_Ks = 0;

                v_Ret = new Byte[pObject.Length];

                for (v_Pos_Ch = 0; v_Pos_Ch < pObject.Length; v_Pos_Ch++)
                {
                    v_Ret[v_Pos_Ch] = (byte)(_Keys[v_Pos_Ks] ^ pObject[v_Pos_Ch]);
                    if (v_Pos_Ks < _Keys.Length - 1)
                    {
                        v_Pos_Ks++;
                    }
                    else
                    {
                        v_Pos_Ks = 0;
                    }
                }

            }
            catch (Exception)
            {
                // A null input, a null key or an empty key ends here and returns null.
                v_Ret = null;
            }
            return v_Ret;
        }

        public static String EncodeTo64(String toEncode)
        {
            // UTF-16 bytes keep each XORed character intact, non-printable values included, before
            // Base64 turns them into text.
            byte[] toEncodeAsBytes = System.Text.Encoding.Unicode.GetBytes(toEncode);
            string returnValue = System.Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        public static String DecodeFrom64(String encodedData)
        {
            byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
            String returnValue = System.Text.Encoding.Unicode.GetString(encodedDataAsBytes);
            return returnValue;
        }
    }
}
