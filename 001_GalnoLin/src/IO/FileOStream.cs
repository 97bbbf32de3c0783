using System;
using System.IO;

namespace GalnoLin.IO
{

    public class FileOStream : IIOStream, IDisposable
    {
        protected FileStream fs;

        /**
         * Construct function for file output stream class
         */
        public FileOStream(string path, FileMode mode) 
        {

            fs = new FileStream(path, mode);

        }
        ~FileOStream() 
        {
        }

        /// <summary>
        /// Output byte data and return the count fo bytes
        /// </summary>
        public int OutputByte(byte[] buf) 
        {
            int count = -1;
            // Closes the file after this single write, so each instance takes one call only; the
            // count is the whole file length, not buf.Length.
            fs.Write(buf, 0, buf.Length);
            count = (int)fs.Length;
            fs.Close();

            return count;
        }

        public void Dispose()
        {
            fs.Close();
        }

        /// <summary>
        /// For implements the interface
        /// </summary>
        public int OutputString(string text) 
        {

            // Text output is not supported; -1 signals that.
            return -1;
        }

    }

}
