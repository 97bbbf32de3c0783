/*
 * A lazily created shared holder for two TimeUpdate settings, both starting at None. GetInstance
 * builds the instance on first use and calls InitAppControls, which currently does nothing.
 * Because the constructor is public, instances other than the shared one can also be created.
 */
using GalnoLin.IO;
using GalnoLin.Properties;
using System.Windows.Forms;

namespace GalnoLin
{
    /// <summary>
    /// 获取时间类型
    /// </summary>
    class GetTimeType
    {
        private static GetTimeType tType;
        public GetTimeType()
        {

        }
        public static GetTimeType GetInstance()
        {
            if (tType == null)
            {
                tType = new GetTimeType();
                tType.InitAppControls();
            }
            return tType;
        }
        public void InitAppControls()
        {
        }
        protected TimeUpdate timeupdate = TimeUpdate.None;
        public TimeUpdate Timeupdate
        {
            get
            {
                return timeupdate;
            }
            set
            {
                timeupdate = value;
            }
        }
        /// <summary>
        /// Kept separate from timeupdate, so the two values can differ.
        /// </summary>
        protected TimeUpdate timeupdate_forThread = TimeUpdate.None;
        public TimeUpdate Timeupdate_ForThread
        {
            get
            {
                return timeupdate_forThread;
            }
            set
            {
                timeupdate_forThread = value;
            }
        }
    }
}
