/*
 * Turns a byte block with a 16-byte little-endian header into text. The third header value picks
 * the body format: a compressed body is decoded with a 4096-byte ring dictionary and
 * back-references, and a raw body is copied as is. Lzfu_decomress is the only public method; it
 * hands the data to DecompressRTF, which reads header fields through get_rtf_ulong and passes the
 * resulting bytes to GetString. The dictionary is seeded from rtfprebuf before decoding starts.
 */
using System;
using System.IO;
using System.Text;
using SelroVan;

namespace SelroVan
{
    /// <summary>
    /// Decompress the .rtf file
    /// </summary>
    public class Lzfu
    {
        /// <summary>
        /// The string's ASCII bytes seed the start of the dictionary, and its length sets where the
        /// first decoded byte is written.
        /// </summary>
        private string rtfprebuf = a.ch.chq();
        public string Lzfu_decomress(byte[] data)
        {
            return DecompressRTF(data);
        }
        private string DecompressRTF(byte[] data)
        {
            // A null input, or one shorter than the 16-byte header, returns the same value as an
            // unrecognised header.
            if (data == null || data.Length < 16)
            {
                return a.ch.ald();
            }
            // Header values are read little-endian; the first and fourth are read but not used.
            get_rtf_ulong(data, 0, 4);
            int cbCompSize = (int)get_rtf_ulong(data, 4, 8);
            int cbUnCompSize = (int)get_rtf_ulong(data, 8, 12);
            get_rtf_ulong(data, 12, 16);
            // The third header value selects the body format; any value other than the two
            // constants falls through to the end of the method.
            if (cbUnCompSize == 0X75465a4c)
            {
                //Compressed rtf
                // Each compressed byte expands to at most a few output bytes, so the header size is bounded by the input length.
                long maxOutput = ((long)data.Length - 16) * 9;
                // A header size above int.MaxValue turns negative through the int cast, and
                // clamping it to zero then gives an empty output. Example: 100 input bytes cap the
                // size at 84 × 9 = 756.
                if (cbCompSize < 0)
                {
                    cbCompSize = 0;
                }
                if (cbCompSize > maxOutput)
                {
                    cbCompSize = (int)maxOutput;
                }
                // The buffer keeps the header size even if decoding stops early, so unused
                // trailing bytes stay zero and appear as NUL characters in the result.
                byte[] outputByteArray = new byte[cbCompSize];
                int outputIndex = 0;
                byte[] Dictionary = new byte[4096];
                try
                {
                    Array.Copy(Encoding.ASCII.GetBytes(rtfprebuf), 0, Dictionary, 0, rtfprebuf.Length);
                }
                catch (Exception)
                {

                }
                // Dwrite is the ring's next write position and wraps at 4096.
                int Dwrite = rtfprebuf.Length;
                int index = 16;
                while (index < (data.Length - 2) && outputIndex < outputByteArray.Length)
                {
                    // Each control byte governs up to eight following items, lowest bit first.
                    int ControlByte = data[index++] & 0XFF;
                    int Bit = 0;
                    while (Bit < 8 && outputIndex < outputByteArray.Length && index < data.Length)
                    {

                        bool Uncompressed = (ControlByte & 0X1) == 1;
                        ControlByte >>= 1;
                        // A clear bit means one literal byte, which is copied both to the output
                        // and to the dictionary.
                        if (!Uncompressed)
                        {
                            Dictionary[Dwrite++] = data[index];
                            Dwrite %= 4096;
                            outputByteArray[outputIndex++] = data[index++];
                            Bit++;
                            continue;
                        }
                        else
                        {
                            // A reference needs two bytes; if only one remains, decoding stops.
                            if (index + 1 >= data.Length)
                            {
                                break;
                            }
                            int high = data[index++] & 0XFF;
                            int low = data[index++] & 0XFF;

                            // The 12-bit offset and the 4-bit length share two bytes. Example:
                            // high 0x12 and low 0x34 give offset 0x123 (291) and length 4 + 2 = 6.
                            int offset = (high << 4 | low >> 4);
                            int length = (low & 0XF) + 2;
                            try
                            {
                                int read = offset;
                                // Copying byte by byte into the dictionary while reading from it
                                // lets a reference just behind Dwrite repeat bytes it has itself
                                // written.
                                for (int i = 0; i < length && (outputIndex < outputByteArray.Length); i++)
                                {
                                    outputByteArray[outputIndex++] = Dictionary[read];
                                    Dictionary[Dwrite] = Dictionary[read];
                                    Dwrite++;
                                    Dwrite %= 4096;
                                    read++;
                                    read %= 4096;
                                }

                            }
                            catch (Exception)
                            {

                            }
                        }


                        Bit++;
                    }
                }
                return GetString(outputByteArray);
            }
            else if (cbUnCompSize == 0X414c454d)
            {
                //Uncompressed rtf
                byte[] outputByteArray = new byte[data.Length - 16];
                // The body after the header is returned unchanged.
                Array.Copy(data, 16, outputByteArray, 0, data.Length - 16);
                return GetString(outputByteArray);
            }

            return a.ch.ald();
        }

        /// <summary>
        /// Converts to string
        /// </summary>
        /// <param name="fileByteArray">File to be converted.</param>
        /// <returns></returns>
        private string GetString(byte[] fileByteArray)
        {
            string returnString = string.Empty;
            using (MemoryStream memoryStream = new MemoryStream(fileByteArray))
            {
                // RTF keeps text outside ASCII in its ANSI code page, Windows-1252 for Western
                // text, unless a byte-order mark says otherwise.
                using (StreamReader reader = new StreamReader(memoryStream, Encoding.GetEncoding(1252)))
                {
                    returnString = reader.ReadToEnd();
                }
            }
            return returnString;
        }

        /// <summary>
        /// Gets the value
        /// </summary>
        /// <param name="data">Data to parse.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="endIndex">End index.</param>
        /// <returns></returns>
        private long get_rtf_ulong(byte[] data, int startIndex, int endIndex)
        {
            // Starts from the highest byte and shifts the lower ones in. Example: bytes 01 02 03
            // 04 give 0x04030201.
            long val = (data[endIndex - 1] & 0XFF);
            for (int i = endIndex - 2; i >= startIndex; i--)
            {
                val <<= 8;
                long b = (data[i] & 0XFFL);
                val |= b;
            }
            return val;
        }
    }
}
