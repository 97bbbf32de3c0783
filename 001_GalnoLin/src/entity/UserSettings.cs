/*
 * Static settings shared across the program; UpdateExcelData reads execl_defaulepath as its Excel
 * folder, and the default ExcelEmptyDataFormat "-" is one of ExcelEmptyDataCollection's keys.
 */
using System.Collections.Generic;
using System.Security.Policy;

namespace GalnoLin.entity
{
    public class UserSettings
    {
        public static string execl_defaulepath;
        public static string excel_confirmupdate;
        public static bool hasWatermark = true;
        public static string ExcelEmptyDataFormat = "-";
        public static Dictionary<string,string> ExcelEmptyDataCollection = new Dictionary<string,string>
        {
            {"-","-"},
            {"空格"," "},
            {"空",""},
            {"0","0"}
        };         
    }
}
