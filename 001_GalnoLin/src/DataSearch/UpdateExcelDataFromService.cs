/*
 * Regenerates one saved Excel export from the remote data service, driven by a single
 * configuration element. UpdateDesignatedExcelData reads the element into the protected fields and
 * requests the table from ClientDB. It then trims and sorts the table in OnSettingDataTable, which
 * reads those fields, and converts the time column in SetDateTimeColumn. It writes the workbook
 * with a block of descriptive header lines. After a successful write, the matching entry in
 * MyExcelData.xml beside the executable is stamped with the new version and today's date. Headers
 * is only ever appended to, so a second call on the same instance keeps the earlier call's header
 * names as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.IO;
using System.Windows.Forms;
using GalnoLin.Analysis;
using GalnoLin.entity;
using GalnoLin.IO;
using System.Collections;
using GalnoLin.DataSearch;
using System.Xml.Linq;

namespace GalnoLin.DataSearch
{
    public class UpdateExcelDataFromService  //更新数据查询  里的excel
    {
        protected string filename;
        protected long id;
        protected string timeBegin;
        protected string timeEnd;
       protected string datatree;
        protected List<string> Headers = new List<string>();//Header列表
        protected string sortcolumnname = "";
        protected string sortorder = "";
     
        //Unit="万亿元" IDaccuracy="300" UpdateFrequency="月度" UpdateTime="2013/5/9 0:00:00" Info="电子版"    DataTree="经济数据库>分国家>常用>国内生产总值     增长速度">   <Header>时间1</Header>    <Header>中国</Header> 
        public bool UpdateDesignatedExcelData( XElement XElem, string version_new, string path_default) // path_default 默认路径
        {
            // Attribute reads sit outside the try block. A missing FileName, ID, BeginTime or
            // DataTree attribute therefore throws to the caller instead of returning false.
            filename = XElem.Attribute("FileName").Value;  //"表名.xlsx"
            id = Convert.ToInt32(XElem.Attribute("ID").Value); //ID
            timeBegin = XElem.Attribute("BeginTime").Value; //BeginTime
            timeEnd = "0";
            datatree = XElem.Attribute("DataTree").Value;
            foreach (XElement xe in XElem.Elements("Header"))
            {
                Headers.Add(xe.Value);
            }
            // SortOrder is read only when SortColumnName exists and must then be present too.
            // Without a sort attribute, the first Header is used in descending order, which throws
            // if the element has no Header children.
            if (XElem.Attribute("SortColumnName") != null)
            {
                sortcolumnname = XElem.Attribute("SortColumnName").Value;
                sortorder = XElem.Attribute("SortOrder").Value;
            }
            else
            {
                sortcolumnname = Headers[0];
                sortorder = "Desc";
            }
            string Datastr = null;
            // A per-file empty-cell format takes precedence over the user's global choice.
            if(XElem.Attribute("SelfEmptyDataFormat")!=null)
            {
                Datastr = XElem.Attribute("SelfEmptyDataFormat").Value;
            }
            else
            {
                Datastr = UserSettings.ExcelEmptyDataCollection[UserSettings.ExcelEmptyDataFormat];
            }
            try
            {
                RemoteTableInfo rtinfo = RemoteTableInfo.GetFromID(id);
                // BeginTime must parse as an integer, and the end time is always passed as 0.
                DataTable dt = ClientDB.GetInstance().RequestTable(id, Int32.Parse(timeBegin), Int32.Parse(timeEnd));
                dt = OnSettingDataTable(dt);
                List<string> list = new List<string>();
                list.Add("表    名：" + datatree + "（单位：" + rtinfo.TableInfo.Unit + "）");  //表名
                list.Add("数据来源：" + rtinfo.TableInfo.Source);
                // Update frequency codes 1 through 5 each map to a fixed period label, and any
                // other code gets a fallback label.
                switch (rtinfo.TableInfo.UpdateFreq)
                {
                    case 1: list.Add("周    期：年度"); break;
                    case 2: list.Add("周    期：月度"); break;
                    case 3: list.Add("周    期：周度"); break;
                    case 4: list.Add("周    期：日度"); break;
                    case 5: list.Add("周    期：季度"); break;
                    default: list.Add("周    期：视具体情况"); break;
                }
                list.Add("更新时间：" + rtinfo.TableInfo.UpdateTime.ToString("yyyy-MM-dd"));
                list.Add("说    明：" + rtinfo.TableInfo.Info);

               
                // The XML entry is stamped only when the Excel save reports success. Even if the
                // save fails, the method still returns true as long as nothing threw. Any
                // exception in this block, including those rethrown from SaveExcelDataToXml,
                // yields false.
                if (DataSearch_Form.SaveDataTableToExcel(dt, Path.Combine(path_default, filename), filename, list,Datastr))
                {
                    SaveExcelDataToXml(filename,version_new);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
        private DataTable OnSettingDataTable(DataTable dt)
        {
            #region 数据表处理

            // Columns are walked from the end so that RemoveAt does not shift columns not yet
            // checked. Find returns null for a string list when no header matches, so every column
            // not named in Headers is dropped.
            for (int i = dt.Columns.Count - 1; i >= 0; i--)
            {
                if (Headers.Find(o => o == dt.Columns[i].ColumnName) == null)
                {
                    dt.Columns.RemoveAt(i);
                }
            }
            DataView dv = dt.DefaultView;
            // The sort expression combines column and direction, for example a column named Year
            // with Desc gives "Year Desc". ToTable then materializes a new table in that row
            // order.
            dv.Sort = sortcolumnname+" "+sortorder;
            dt = dv.ToTable();
            dt = SetDateTimeColumn(dt);
            return dt;

            #endregion 数据表处理
        }

        private void SaveExcelDataToXml(string filename,string version)
        {

            string path = Application.ExecutablePath;//获得当前执行的exe文件的路径和名称。   
            path = Path.Combine(Path.GetDirectoryName(path), "Data", "MyExcelData.xml");

            try
            {
                XDocument doc = XDocument.Load(path);
                // First throws InvalidOperationException when no entry has this FileName. Only
                // XmlException is caught here, so that case, a missing file or a missing
                // tableversion attribute reaches the caller's catch and makes it return false.
                IEnumerable<XElement> xe = doc.Element("Configure").Elements("ExcelData").Where<XElement>(d => d.Attribute("FileName").Value == filename);//找到已存在的那个
                XElement xe2 = xe.First<XElement>();
                xe2.Attribute("tableversion").SetValue(version);
                xe2.Attribute("EndTime").Value = DateTime.Now.ToString("yyyyMMdd");
                // Adding the attribute with "-" means later runs for this file use "-" rather than
                // the user's global empty-data format.
                if (xe2.Attribute("SelfEmptyDataFormat") == null)
                {
                    xe2.Add(new XAttribute("SelfEmptyDataFormat", "-"));
                }
                doc.Save(path);

            }
            catch (System.Xml.XmlException)
            {

            }
        }
        /// <summary>
        /// 转换时间格式模式
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <returns></returns>
        public static DataTable SetDateTimeColumn(DataTable dt)
        {
            // Inserting the new string column at index 0 pushes the original first column to index
            // 1, which the switch below reads.
            dt.Columns.Add("时间1", typeof(string));
            dt.Columns["时间1"].SetOrdinal(0);
            // The date format is chosen from the first row only, by the digit count of the
            // original first column (now index 1): 4 gives years, 6 gives year-month and 8 gives
            // year-month-day. Any other length copies the raw value as text. A table with no rows throws here.
            switch (dt.Rows[0][1].ToString().Length)
            {
                case 4:
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["时间1"] = dr[1].ToString() + "年";
                    }
                    break;
                // For example, 201305 gives 201305/100 = 2013 and 201305-201300 = 5, so the month
                // is written without zero padding. Non-numeric values throw in Convert.ToInt32.
                case 6:
                    foreach (DataRow dr in dt.Rows)
                    {
                        int date1 = Convert.ToInt32(dr[1]) / 100;
                        int date2 = Convert.ToInt32(dr[1]) - date1 * 100;
                        dr["时间1"] = date1.ToString() + "年" + date2.ToString() + "月";
                    }
                    break;
                // For example, 20130509 gives year 2013, then (20130509-20130000)/100 = 5, then a
                // remainder of 9.
                case 8:
                    foreach (DataRow dr in dt.Rows)
                    {
                        int date1 = Convert.ToInt32(dr[1]) / 10000;
                        int date2 = (Convert.ToInt32(dr[1]) - date1 * 10000) / 100;
                        int date3 = Convert.ToInt32(dr[1]) - date1 * 10000 - date2 * 100;
                        dr["时间1"] = string.Format("{0}年{1}月{2}日", date1.ToString(), date2.ToString(), date3.ToString());
                    }
                    break;
                default:
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["时间1"] = dr[1].ToString();
                    }
                    break;
            }
            // Setting the primary key on the formatted text throws if two rows produce the same
            // time text. The original column is removed afterwards, and the new column takes the
            // plain time name at index 0.
            dt.PrimaryKey = new DataColumn[] { dt.Columns[0] };
            dt.Columns.Remove(dt.Columns[1]);
            dt.Columns["时间1"].ColumnName = "时间";
            return dt;
        }
  
    }
}
