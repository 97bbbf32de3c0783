using System.Collections.Generic;

namespace GalnoLin.IO
{

    public class BufferOStream : IIOStream
    {
        protected List<byte> buffer = new List<byte>();

        public BufferOStream() { }
        /// <summary>
        /// Output byte data and return the count fo bytes
        /// </summary>
        public int OutputByte(byte[] buf)
        {
            // Bytes accumulate across calls in order, and nothing clears the buffer.
            buffer.AddRange(buf);
            return buf.Length;
        }

        /// <summary>
        /// For implements the interface
        /// </summary>
        public int OutputString(string text)
        {

            return -1;
        }

        public byte[] BUFFER { 
            // Each read returns a new array copy of everything written so far.
            get { return buffer.ToArray(); }
        }
    }

}
