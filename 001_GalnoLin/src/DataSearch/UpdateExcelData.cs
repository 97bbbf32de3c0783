/*
 * Compares the Excel files listed in Data/MyExcelData.xml beside the executable with their remote
 * table versions and refreshes the stale ones. UpdateExcel first fills UpdateList with each listed
 * file that exists in the default folder, passes PermissionJudgment and has a different remote
 * version, storing file name to new version. It then passes each matching element and version to
 * UpdateExcelDataFromService and shows a single message if any file was collected.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using GalnoLin.Common;
using GalnoLin.entity;
using GalnoLin.IO;

namespace GalnoLin.DataSearch
{
    class UpdateExcelData
    {
        /// <summary>
        /// Copied from UserSettings when the object is built, so execl_defaulepath must be set
        /// before construction.
        /// </summary>
        private string path_default = UserSettings.execl_defaulepath;
        protected System.Collections.Generic.Dictionary<string, string> UpdateList = new System.Collections.Generic.Dictionary<string, string>();
        public UpdateExcelData()
        {
        }

        public void UpdateExcel()
        {
            //记载配置文件
            string path = Application.ExecutablePath;
            path = Path.Combine(Path.GetDirectoryName(path), "Data", "MyExcelData.xml");
            XDocument doc = XDocument.Load(path);
            XElement root = doc.Element("Configure");

            var versions = from d in root.Elements("ExcelData") select d;
            if (versions.Count() > 0)
            {
                // Files are collected only when ConfirmUpdate is "Yes" and exportpermission is
                // nonzero; a missing ConfirmUpdate attribute throws NullReferenceException.
                if (root.Attribute("ConfirmUpdate").Value == "Yes" && RemoteUser.exportpermission != 0)//是否提醒数据列下载权限
                {
                    foreach (XElement element in versions)
                    {
                        if (File.Exists(Path.Combine(path_default, element.Attribute("FileName").Value)))//该文件是否存在
                        {
                            long id = Convert.ToInt32(element.Attribute("ID").Value);
                            string version = element.Attribute("tableversion").Value;
                            //权限判断，根据ID判断是否有相应的权限（权限的根据是用户具备的数据库类别权限）
                            if (PermissionJudgment(element.Attribute("DataTree").Value, id))
                            {
                                // UpdateList is never cleared and Add rejects duplicate keys, so a
                                // second call on the same instance, or two elements sharing a
                                // FileName, throws.
                                if (CheckForUpdate(ref version, id))//更新
                                    UpdateList.Add(element.Attribute("FileName").Value, version);
                            }
                        }
                    }
                }
            }
            if (UpdateList.Count > 0)
            {
                foreach (string name in UpdateList.Keys)
                {
                    //获取要更新的节点
                    XElement xe = (from d in root.Elements("ExcelData")
                                   where d.Attribute("FileName").Value == name
                                   select d).FirstOrDefault();

                    if (xe != null)
                    {
                        UpdateExcelDataFromService service = new UpdateExcelDataFromService();
                        service.UpdateDesignatedExcelData(xe, UpdateList[name], path_default);
                    }
                }
                MessageBox.Show("Excel数据文件更新成功！", "提示信息");
            }
        }

        private bool PermissionJudgment(string datatree, long id)
        {
            bool res = false;
            var levels = Regex.Split(datatree, "-");
            NorronorTreeView tree = Program.GalnoLinlicationContext.GetInstance().TREEVIEW;//换树的时候要变化
            if (tree.IsTableValid(id))
            {
                res = true;
            }
            return res;
        }

        /// <summary>
        /// On a version mismatch, writes the remote version into version and returns true. Equal
        /// versions or any exception from the lookup return false, so a failed lookup counts as no
        /// update.
        /// </summary>
        private bool CheckForUpdate(ref string version, long id)
        {
            try
            {
                RemoteTable.Address address = RemoteTable.GetFromID(id);
                if (address.version == version)
                {
                    return false;
                }
                else
                {
                    version = address.version;
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
