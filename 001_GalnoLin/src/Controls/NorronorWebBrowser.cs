/*
 * A WebBrowser that calls the base key pre-processing only for Ctrl+C and Ctrl+V, each behind its
 * own flag. Both flags start false, so by default every message returns false without that
 * pre-processing.
 */
using System.Windows.Forms;

namespace GalnoLin.Controls
{
    internal class NorronorWebBrowser : WebBrowser
    {
        public NorronorWebBrowser()
        {
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                // WParam is compared with Keys values as a virtual-key code. C with copy enabled,
                // or V with paste enabled, breaks to the base call; any other key returns false.
                switch (msg.WParam.ToInt32())
                {
                    case (int)Keys.C://拷贝
                        if (enableCopyFromWeb)
                        {
                            break;
                        }
                        return false;
                    case (int)Keys.V://粘贴
                        if (enableStickFromWeb)
                        {
                            break;
                        }
                        return false;
                    default:
                        return false;
                }
            }
            else
            {
                return false;
            }

            return base.PreProcessMessage(ref msg);
        }

        protected bool enableCopyFromWeb = false;

        public bool EnableCopyFromWeb
        {
            get
            {
                return enableCopyFromWeb;
            }
            set
            {
                enableCopyFromWeb = value;
            }
        }

        protected bool enableStickFromWeb = false;

        public bool EnableStickFromWeb
        {
            get
            {
                return enableStickFromWeb;
            }
            set
            {
                enableStickFromWeb = value;
            }
        }
    }
}
