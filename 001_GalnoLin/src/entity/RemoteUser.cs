/*
 * Holds the current session's user data in static fields shared by the whole process. Nothing in
 * the class sets them; they keep these start values until other code assigns them.
 */
using System;
using System.Collections.Generic;

using GalnoLin.Common;
using System.Windows.Forms;
using System.IO;


namespace GalnoLin.entity
{
    public class RemoteUser
    {
        public static string account = null;
        public static string name = null;
        public static string validDate = null;
        public static string salesManager = null;
        public static string salesManagerPhone = null;
        public static string mac = null;
        public static int userType = 0;
        public static int exportpermission = 0;
        public static int excessDays = 0;
        public static String privilege = "";
        public static String globalAgriculture = "0";
        public static String annual = "0";
        /// <summary>
        /// Set to local machine time when the class is first used, not server time.
        /// </summary>
        public static DateTime serverTime = DateTime.Now;
        public static Dictionary<long, int> PriviegeMap = new Dictionary<long, int>();
        //水印权限 0 没有，1 有
        public static String WatermarkPermission = "0";
        //水印图片位置
        public static string WatermarkImageURL = Path.Combine(Application.StartupPath, "Data", "NorronorWatermarkimage.bmp");
        //非法修改数据权限
        public static string CanChangeErrorData = "0";
        //有权限行业权限类型
        public static Dictionary<String, bool> industryPermission;
        /// <summary>
        /// IndustryData.SetTreeNodes appends each county node's text here on every call.
        /// </summary>
        public static List<string> countyNameList = new List<string>();

    }
}
