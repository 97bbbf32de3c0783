/*
 * An exception that carries a message and a numeric identifier, readable and writable through
 * TableID.
 */
namespace GalnoLin.Common
{
    public class IOException : System.Exception
    {
        protected long id;
        public IOException() { }
        public IOException(string msg, long err_id):base(msg) 
        {
            id = err_id;
        }

        public long TableID 
        {
            get { return id; }
            set { id = value; }
        }
    }
}
