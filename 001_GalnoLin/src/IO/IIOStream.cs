namespace GalnoLin.IO
{
    /// <summary>
    /// Where a download is written: a file or a memory buffer.
    /// </summary>
    public interface IIOStream
    {
        int OutputByte(byte[] buf);

        int OutputString(string text);
    }
}
