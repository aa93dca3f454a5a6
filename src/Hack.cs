using System.Collections.Generic;

namespace VelriTra.PopEnhance
{
    /// <summary>
    /// Helpers for building the bytes that memory edits write.
    /// </summary>
    public static class Hack
    {
        /// <summary>
        /// Joins the arguments into one array: an int gives one byte, a byte[] is appended whole.
        /// </summary>
        /// <param name="parts">The ints and byte arrays to join, in order.</param>
        /// <returns>The joined bytes.</returns>
        public static byte[] ByteArrayMerge(params object[] parts)
        {
            List<byte> bytes = new List<byte>();
            foreach (object part in parts)
            {
                byte[] array = part as byte[];
                if (array != null)
                {
                    bytes.AddRange(array);
                }
                else
                {
                    bytes.Add((byte)(int)part);
                }
            }
            return bytes.ToArray();
        }
    }
}
