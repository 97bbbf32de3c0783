/*
 * Static client for the data portal server: each method formats a query URL against the manage
 * base address, sends it through HttpUtils, and turns the reply into an entity with XmlUtils or
 * Json.NET. Tree, table-header and table files follow one pattern: a version endpoint replies with
 * a bracketed comma pair whose first part is the version and whose second is the download
 * location, and the file is then fetched into the tmp folder with the FTP credentials. Base
 * addresses and tree IDs start from defaults that the static constructor replaces from app
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Norronor.Core.Utils;
using Norronor.Core.Entity.Transfer;
using ThoughtWorks.QRCode.Codec;
using System.Configuration;
using Newtonsoft.Json;

namespace Norronor.Core.Remote
{
    /// <summary>
    /// 远程代理访问类
    /// </summary>
    public class RemoteProxy
    {
        #region 变量

        /// <summary>
        /// Credentials handed to HttpUtils.downloadFile for every file download.
        /// </summary>
        private const string ftp_usersname = "<FTP_USER>";
        private const string ftp_password = "<FTP_PASSWORD>";
        /// <summary>
        /// Download target: a tmp folder under the application base directory.
        /// </summary>
        private static readonly string data_dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tmp");
        private static readonly string NorronorDpManagebaseUrl = "http://client.dataportal.example";
        private static readonly string NorronorChinabaseUrl = "http://www.dataportal.example";

        /// <summary>
        /// Field initializers, including those of the tree IDs declared below, run before this
        /// body, so each default is replaced only when its app setting exists. The two base
        /// addresses are read through Encrypt.DecryptDES, while the tree IDs are used as written in
        /// the settings.
        /// </summary>
        static RemoteProxy()
        {
            NorronorDpManagebaseUrl = ConfigurationManager.AppSettings["NorronorDpManage"] != null ? Encrypt.DecryptDES(ConfigurationManager.AppSettings["NorronorDpManage"]) : NorronorDpManagebaseUrl;
            NorronorChinabaseUrl = ConfigurationManager.AppSettings["NorronorChina"] != null ? Encrypt.DecryptDES(ConfigurationManager.AppSettings["NorronorChina"]) : NorronorChinabaseUrl;

            IndustryTreeID = ConfigurationManager.AppSettings["IndustryTreeID"] != null ? ConfigurationManager.AppSettings["IndustryTreeID"] : IndustryTreeID;
            TypeTreeID = ConfigurationManager.AppSettings["TypeTreeID"] != null ? ConfigurationManager.AppSettings["TypeTreeID"] : TypeTreeID;
            
        }

        private static readonly string IndustryTreeID = "1";
        private static readonly string TypeTreeID = "2";

        /// <summary>
        /// Each template is appended to a base address and filled with string.Format; the numbered
        /// placeholders take the arguments in the order each method passes them.
        /// </summary>
        private const string treeNewVersionURL = "/record/treeNewVersion.do?treeType={0}";
        private const string HeaderVersionURL = "/record/headerNewVersion.do";
        private const string MetaVersionURL = "/record/metaVersion.do?table_meta_id={0}";
        private const string TableInfoURL = "/tablemeta/getTableInfo.do?table_meta_id={0}";
        private const string LoginURL = "/login/checkLogin.do?userName={0}&password={1}&mac={2}&guid={3}&newG={4}";
        private const string LogoutURL = "/login/exit.do?username={0}&mac={1}";
        private const string KeywordSearchUrl = "/retrieval/solr.do?indName={0}&updateFreq={1}&keyword={2}&PageNo={3}&pageSize={4}";
        private const string BookmarkURL = "/Focus/onFocusTable.do?user_username={0}&ids={1}";
        private const string UnBookmarkURL = "/Focus/remoteOnFouceDataTable.do?username={0}&id={1}";
        private const string BookmarksURL = "/Focus/tableTree.do?username={0}";

        private const string TreeNodeClickFeedBackURL = "/click/talbesearch.do?username={0}&treeType={1}&treeId={2}";
        private const string ExportFeedBackURL = "/click/downrecord.do?username={0}&token={1}&table={2}";
        private const string industryTreeDataSyncUrl = "/cylTree/opCylTree.do?opid={0}";
        #endregion

        #region "目录树、检索页、免费使用"

        /// <summary>
        /// 获取产品目录树文件下载路径
        /// </summary>
        /// <returns></returns>
        private static string getTypeTreeFileDownloadUrl()
        {
            // The reply is expected as a bracketed pair. For a reply like [A,B], Split gives "[A"
            // and "B]", and trimming brackets from index 1 yields B, the download location. A
            // reply without a comma makes index 1 throw.
            var newFileVersionUrl = string.Format(NorronorDpManagebaseUrl + treeNewVersionURL, TypeTreeID);
            var content = HttpUtils.Get(newFileVersionUrl, "utf-8", 3);
            var version = content.Split(',');
            return version[1].Trim(new[] { '[', ']' });
        }
        /// <summary>
        /// 获取产品目录树的版本，一般为时间戳
        /// </summary>
        /// <returns></returns>
        internal static string GetTypeTreeFileVersion()
        {
            // Same request as the download-location helper, but it keeps index 0, so [A,B] yields
            // A.
            var newFileVersionUrl = string.Format(NorronorDpManagebaseUrl + treeNewVersionURL, TypeTreeID);
            var content = HttpUtils.Get(newFileVersionUrl, "utf-8", 3);
            var version = content.Split(',');
            return version[0].Trim(new[] { '[', ']' });
        }
        /// <summary>
        /// 获取产品目录树文件
        /// </summary>
        /// <returns></returns>
        internal static string GetTypeTreeFile()
        {
            // Version and location come from separate requests, so a server update between
            // GetTypeTreeFileVersion and this call can return a file newer than the version read.
            var downloadUrl = getTypeTreeFileDownloadUrl();
            var downloadFilePath = HttpUtils.downloadFile(data_dir, downloadUrl, ftp_usersname, ftp_password, 3);
            return downloadFilePath;
        }

        /// <summary>
        /// 获取行业树文件下载路径
        /// </summary>
        /// <returns></returns>
        private static string getIndustryTreeFileDownloadUrl()
        {
            // Same pair format as the type tree, requested with IndustryTreeID as treeType.
            var newFileVersionUrl = string.Format(NorronorDpManagebaseUrl + treeNewVersionURL, IndustryTreeID);
            var content = HttpUtils.Get(newFileVersionUrl, "utf-8", 3);
            var version = content.Split(',');
            return version[1].Trim(new[] { '[', ']' });
        }
        /// <summary>
        /// 获取行业树的版本，一般为时间戳
        /// </summary>
        /// <returns></returns>
        internal static string GetIndustryTreeFileVersion()
        {
            // Index 0 of the same reply: the version part.
            var newFileVersionUrl = string.Format(NorronorDpManagebaseUrl + treeNewVersionURL, IndustryTreeID);
            var content = HttpUtils.Get(newFileVersionUrl, "utf-8", 3);
            var version = content.Split(',');
            return version[0].Trim(new[] { '[', ']' });
        }
        /// <summary>
        /// 获取行业树文件
        /// </summary>
        /// <returns></returns>
        internal static string GetIndustryTreeFile()
        {
            var downloadUrl = getIndustryTreeFileDownloadUrl();
            var downloadFilePath = HttpUtils.downloadFile(data_dir, downloadUrl, ftp_usersname, ftp_password, 3);
            return downloadFilePath;
        }

        /// <summary>
        /// 获取表头文件下载路径
        /// </summary>
        /// <returns></returns>
        private static string getTableHeadersFileDownloadUrl()
        {
            // The header endpoint takes no parameter, so the base address and path are
            // concatenated without string.Format.
            var newFileVersionUrl = NorronorDpManagebaseUrl + HeaderVersionURL;
            var content = HttpUtils.Get(newFileVersionUrl, "utf-8", 3);
            var version = content.Split(',');
            return version[1].Trim(new[] { '[', ']' });
        }
        /// <summary>
        /// 获取表头的版本，一般为时间戳
        /// </summary>
        /// <returns></returns>
        internal static string GetTableHeadersFileVersion()
        {
            // Returns index 0, the version part of the header reply.
            var newFileVersionUrl = NorronorDpManagebaseUrl + HeaderVersionURL;
            var content = HttpUtils.Get(newFileVersionUrl, "utf-8", 3);
            var version = content.Split(',');
            return version[0].Trim(new[] { '[', ']' });
        }
        /// <summary>
        /// 获取表头文件
        /// </summary>
        /// <returns></returns>
        internal static string GetTableHeadersFile()
        {
            var downloadUrl = getTableHeadersFileDownloadUrl();
            var downloadFilePath = HttpUtils.downloadFile(data_dir, downloadUrl, ftp_usersname, ftp_password, 3);
            return downloadFilePath;
        }

        /// <summary>
        /// 关键字检索
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="pageNo"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        internal static KeywordSearchResult GetKeywordSearchResult(string industryName, string updateFreq, string keyword, int pageNo, int pageSize)
        {
            // Industry name and keyword pass through CodeEscape.UrlEncode twice; updateFreq,
            // pageNo and pageSize are inserted as given.
            var url = string.Format(NorronorDpManagebaseUrl + KeywordSearchUrl,
                CodeEscape.UrlEncode(CodeEscape.UrlEncode(industryName)),
                updateFreq,
                CodeEscape.UrlEncode(CodeEscape.UrlEncode(keyword)),
                pageNo,
                pageSize);
            // This request passes 1 to HttpUtils.Get, where every other call passes 3.
            string result = HttpUtils.Get(url, "utf-8", 1);
            KeywordSearchResult keywordresult = XmlUtils.xmlDeserialize<KeywordSearchResult>(result);
            return keywordresult;
        }

        /// <summary>
        /// 获取表格元数据
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        internal static TableInfo GetTableInfo(long Id)
        {
            string url = string.Format(NorronorDpManagebaseUrl + TableInfoURL, Id);
            string content = HttpUtils.Get(url, "utf-8", 3);
            var tableInfo = XmlUtils.xmlDeserialize<TableInfo>(content);
            // The ID is set from the argument after deserializing, so the returned object always
            // carries the requested id, whatever the reply contains.
            tableInfo.ID = Id;
            return tableInfo;
        }

        /// <summary>
        /// 获得某张表内容文件下载地址
        /// </summary>
        /// <returns></returns>
        private static string getTableFileDownladUrl(long id)
        {
            // Per-table pair requested by table_meta_id; index 1 is the file location.
            string url = string.Format(NorronorDpManagebaseUrl + MetaVersionURL, id);
            string content = HttpUtils.Get(url, "utf-8", 3);
            var version = content.Split(',');
            return version[1].Trim(new[] { '[', ']' });
        }
        /// <summary>
        /// 获得某张表内容文件的版本信息
        /// </summary>
        /// <returns></returns>
        internal static string GetTableFileVersion(long id)
        {
            string url = string.Format(NorronorDpManagebaseUrl + MetaVersionURL, id);
            string content = HttpUtils.Get(url, "utf-8", 3);
            var version = content.Split(',');
            return version[0].Trim(new[] { '[', ']' });
        }
        /// <summary>
        /// 获得某张表文件
        /// </summary>
        /// <returns></returns>
        internal static string GetTableFile(long id)
        {
            // Downloads into the shared tmp folder; the local path returned comes from
            // HttpUtils.downloadFile.
            string downloadUrl = getTableFileDownladUrl(id);
            string downloadFilePath = HttpUtils.downloadFile(data_dir, downloadUrl, ftp_usersname, ftp_password, 3);
            return downloadFilePath;
        }
        #endregion

        #region "登录、退出"
        /// <summary>
        /// 远程客户端登录
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="mac"></param>
        /// <param name="guid"></param>
        internal static NorronorUser Login(string username, string password, string mac, string guid, string guid_new)
        {
            // Username and password are URL-encoded; mac and both guid values are inserted as
            // given.
            string url = string.Format(NorronorDpManagebaseUrl + LoginURL, CodeEscape.UrlEncode(username), CodeEscape.UrlEncode(password), mac, guid, guid_new);
            string result = HttpUtils.Get(url, "utf-8", 3);
            NorronorUser bricuser = XmlUtils.xmlDeserialize<NorronorUser>(result);
            // export is set to 1 on every user this method returns, replacing whatever the reply
            // carried.
            bricuser.export = 1;
            return bricuser;
        }
        /// <summary>
        /// 远程访问退出
        /// </summary>
        internal static string Logout(string account,string m_mac)
        {
            // Returns the raw reply text without parsing it.
            string url = string.Format(NorronorDpManagebaseUrl + LogoutURL, account, m_mac);
            return HttpUtils.Get(url, "utf-8", 3);
        }
        #endregion

        #region 收藏
        internal static Bookmark GetBookmarks(string account)
        {
            string url = string.Format(NorronorDpManagebaseUrl + BookmarksURL, account);
            string result = HttpUtils.Get(url, "utf-8", 3);
            return XmlUtils.xmlDeserialize<Bookmark>(result);
        }

        internal static BookmarkResult Bookmark(string account,int[] ids)
        {            
            // Ids are joined with commas, e.g. {3, 7} becomes "3,7"; an empty array gives an empty
            // ids parameter.
            string tids = string.Join(",", Array.ConvertAll(ids, Convert.ToString));
            string url = string.Format(NorronorDpManagebaseUrl + BookmarkURL, account, tids);
            // Parameters travel in the query string even though the request is a POST.
            string result = HttpUtils.Post(url, "utf-8", 3);
            return XmlUtils.xmlDeserialize<BookmarkResult>(result);
        }

        internal static BookmarkResult UnBookmark(string account, int[] ids)
        {
            string tids = string.Join(",", Array.ConvertAll(ids, Convert.ToString));
            // The joined list fills the id parameter of the unbookmark template.
            string url = string.Format(NorronorDpManagebaseUrl + UnBookmarkURL, account, tids);
            string result = HttpUtils.Post(url, "utf-8", 3);
            return XmlUtils.xmlDeserialize<BookmarkResult>(result);
        }
        #endregion

        #region 反馈API

        internal static void ExportFeedBack(string account, long metaId, string mac)
        {
            // The template's second slot is token, so mac is sent as token and metaId as table.
            string url = string.Format(NorronorDpManagebaseUrl + ExportFeedBackURL, account, mac, metaId);
            // The reply is discarded; only the request itself matters.
            string result = HttpUtils.Get(url, "utf-8", 3);
        }

        internal static void TreeNodeClickFeedBack(string account, int treeType, long cyl_id)
        {
            // The reply is discarded as in ExportFeedBack; treeType and cyl_id fill the treeType
            // and treeId parameters.
            string url = string.Format(NorronorDpManagebaseUrl + TreeNodeClickFeedBackURL, account, treeType, cyl_id);
            string result = HttpUtils.Get(url, "utf-8", 3);
        }
        #endregion

        #region "二维码"

        /// <summary>
        /// Link built from the second base address, not the manage address used by the API calls.
        /// </summary>
        public static string RegisterURL
        {
            get
            {
                return NorronorChinabaseUrl + "/register/rePage.html";
            }
        }

        public static string FindPasswordUrl
        {
            get
            {
                return NorronorChinabaseUrl + "/login/forgetPass.html";
            }
        }

        public static string QRcodeUrl
        {
            get
            {
                // Returns a template; callers must fill its three placeholders with string.Format
                // before use.
                return NorronorChinabaseUrl + "/mdata/fillMData2.do?indName={0}&vName={1}&cnName={2}";
            }
        }
        #endregion


        /// <summary>
        /// 获取行业树数据的更新情况，自上次同步(参数)至服务器数据的最新版本，期间所发生的所有更新
        /// </summary>
        /// <param name="opid">客户端本地最后一次更新记录的id</param>
        /// <returns></returns>
        internal static List<DataSyncOperate> GetIndustryTreeDataUpdates(int opid)
        {
            // opid is the last operation id already applied locally. This reply is JSON, unlike
            // the XML replies elsewhere, and is read with Json.NET.
            string url = string.Format(NorronorDpManagebaseUrl + industryTreeDataSyncUrl, opid);
            string result = HttpUtils.Get(url, "utf-8", 3);
            return JsonConvert.DeserializeObject<List<DataSyncOperate>>(result);
        }
    }
}
