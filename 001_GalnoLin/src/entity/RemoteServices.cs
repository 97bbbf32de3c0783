/*
 * Holds the server addresses as static strings. Each one joins a base address from
 * CacheConfig.GetLocalConfig() (NorronorDpManage, NorronorQuote or NorronorChina) with a fixed
 * path. Static field initializers run once, on first use of the class, so the bases and the two
 * tree types are fixed at that moment. Later changes to either config do not reach these strings.
 * Reading the tree types also runs LocalUserCacheConfig.GetLocalUserCacheConfig, which creates
 * User/userconfig.xml if it is missing. Templates use one of two styles: angle-bracket tokens such
 * as <account>, which callers replace as text, or {0}-style slots for string.Format.
 */
using System.Windows.Forms;

using GalnoLin.Common;
using GalnoLin.IO;

namespace GalnoLin.entity
{
    class RemoteServices
    {
        /// <summary>
        /// The &lt;metaId&gt; token stands for the table_meta_id value.
        /// </summary>
        public static string MetaVersionURL = CacheConfig.GetLocalConfig().NorronorDpManage + "/record/metaVersion.do?table_meta_id=<metaId>";
        public static string TableInfoURL = CacheConfig.GetLocalConfig().NorronorDpManage + "/tablemeta/getTableInfo.do?table_meta_id=<metaId>";
        /// <summary>
        /// Five tokens must be replaced: &lt;userName&gt;, &lt;passWord&gt;, &lt;mac&gt;,
        /// &lt;guid&gt; and &lt;newG&gt;.
        /// </summary>
        public static string LoginURL = CacheConfig.GetLocalConfig().NorronorDpManage + "/login/checkLogin.do?userName=<userName>&password=<passWord>&mac=<mac>&guid=<guid>&newG=<newG>";
        
        /// <summary>
        /// Takes format slots, not tokens: {0} is the username and {1} is the mac.
        /// </summary>
        public static string LogoutURL = CacheConfig.GetLocalConfig().NorronorDpManage + "/login/exit.do?username={0}&mac={1}";
        /// <summary>
        /// The treeType is already filled in from Tree_treetype ("1" when unset), so this string
        /// has no slot.
        /// </summary>
        public static string TreeVersionURL = CacheConfig.GetLocalConfig().NorronorDpManage + "/record/treeNewVersion.do?treeType="+LocalUserCacheConfig.GetLocalUserCacheConfig().Tree_treetype;
        /// <summary>
        /// Same as TreeVersionURL, but it takes TypeTree_treetype, which defaults to "2".
        /// </summary>
        public static string TypeTreeVersionURL = CacheConfig.GetLocalConfig().NorronorDpManage + "/record/treeNewVersion.do?treeType=" + LocalUserCacheConfig.GetLocalUserCacheConfig().TypeTree_treetype;
        public static string HeaderVersionURL = CacheConfig.GetLocalConfig().NorronorDpManage + "/record/headerNewVersion.do";

        //--公告
        public static string notifyURL = CacheConfig.GetLocalConfig().NorronorQuote + "/news/findScrollInfo.do?username=<account>&toolType=4";  //公告URL 
        //--要闻
        public static string xwzxURL = CacheConfig.GetLocalConfig().NorronorQuote + "/news/newsList.action?username=<account>&newsclass=140";

        //--行情播报,指数月报
        public static string hqbjURL = CacheConfig.GetLocalConfig().NorronorQuote + "/hqbj/tohqbj.action?pageType=mini&account=<account>&where=public";

        //--商机讨论
        public static string yjbgURL = CacheConfig.GetLocalConfig().NorronorQuote + "/remote/getlist.action?username=<account>";

        //--项目数据
        public static string xysjURL = CacheConfig.GetLocalConfig().NorronorQuote + "/sowArea/sowAreaMain.action?username=<account>";

        //--价值曲卡1
        public static string jzqbURL = CacheConfig.GetLocalConfig().NorronorQuote + "/jzqb/toIndex.do?pageType=mini&account=<account>";

        //--密度模型2
        public static string toolURL = CacheConfig.GetLocalConfig().NorronorQuote + "/PersonalHome/conversionTool.do?username=<account>&toolType=1";

        //--宜商水3
        public static string homeURL = CacheConfig.GetLocalConfig().NorronorQuote + "/shangshui/shangshui.html";

        /// <summary>
        /// Uses the NorronorChina base and the tokens &lt;indName&gt;, &lt;vName&gt; and
        /// &lt;cnName&gt;.
        /// </summary>
        public static string QRcode = CacheConfig.GetLocalConfig().NorronorChina + "/mdata/fillMData2.do?indName=<indName>&vName=<vName>&cnName=<cnName>";

        //--收藏
        public static string collection = CacheConfig.GetLocalConfig().NorronorDpManage + "/Focus/onFocusTable.do?user_username=<username>&ids=<ids>";
        /// <summary>
        /// Takes &lt;username&gt; and a single &lt;id&gt;, while collection takes a list in
        /// &lt;ids&gt;.
        /// </summary>
        public static string cancelcollection = CacheConfig.GetLocalConfig().NorronorDpManage + "/Focus/remoteOnFouceDataTable.do?username=<username>&id=<id>";
        public static string CollectionTreeURL = CacheConfig.GetLocalConfig().NorronorDpManage + "/Focus/tableTree.do?username=<username>";
        /// <summary>
        /// Takes a format slot: {0} is the username.
        /// </summary>
        public static string CollectionTreeRateURL = CacheConfig.GetLocalConfig().NorronorDpManage + "/Focus/findFocusUpdateNum.do?username={0}";
        /// <summary>
        /// Ends at "?", so callers append the whole query string themselves.
        /// </summary>
        public static string CollectionTreeTagURL = CacheConfig.GetLocalConfig().NorronorDpManage + "/Focus/findFocusTag.do?";
        //--意见反馈
        public static string FeedBackAddress = CacheConfig.GetLocalConfig().NorronorChina+"/client/helpInfo.do?account=<account>#liuyan";

        //发送心跳包
        public static string HeartBeatAddress = CacheConfig.GetLocalConfig().NorronorDpManage + "/heartbeat/notify.do?account=<account>&mac=<mac>";
        //数据搜索
        public static string DataSearchResultKeyWordsUrl = CacheConfig.GetLocalConfig().NorronorDpManage + "/retrieval/solr.do?indName=<indName>&updateFreq=<updateFrep>&keyword=<keyword>&PageNo=<PageNo>&pageSize=<pageSize>";

        //数据搜索2013-08-12 数据见错
        public static string DataSearchSendErrorMessageToServerUrl = CacheConfig.GetLocalConfig().NorronorQuote + "/error/toErrorPage.action?position=<position>&area=<area>&metaId=<metaId>&account=<account>";

        //注册账号
        public static string RegisterAccountURL = CacheConfig.GetLocalConfig().NorronorChina + "/register/rePage.html";
        //找回密码
        public static string RetrievePasswordURL = CacheConfig.GetLocalConfig().NorronorChina + "/login/forgetPass.html";
        //2013-08-16 数据下载
        //[URL]:下载时发送给服务器的请求
        public static string SendExcelDataToServerURL = CacheConfig.GetLocalConfig().NorronorDpManage + "/click/downrecord.do?username=<account>&token=<mac>&table=<table_meta_id>";


        //2013-08-16搜索结果点击指标后往服务器发送指令
        public static string DataSearchClickAmountUrl = CacheConfig.GetLocalConfig().NorronorDpManage + "/click/talbesearch.do?username={0}&treeType={1}&treeId={2}";

        //--区全宁玉
        public static string qqnyUrl = CacheConfig.GetLocalConfig().NorronorQuote + "/global/globalMain.action?username=<account>";

        //--国内年鉴
        public static string qgnjUrl = CacheConfig.GetLocalConfig().NorronorChina + "/nianjian/gotoNianJian.do?username=<account>";

        /// <summary>
        /// Slot {0} is the version and {1} is the name, while type is fixed at 0.
        /// </summary>
        public static string advertisementUrl = CacheConfig.GetLocalConfig().NorronorDpManage + "/record/getResourceVersion.do?version={0}&type=0&name={1}";
        public static string getDataColumnHeaderUrl = CacheConfig.GetLocalConfig().NorronorDpManage + "/record/getColumnListByMetaId.do?metaId={0}";

        //非法改动数据
        public static string changeErrorDataUrl = CacheConfig.GetLocalConfig().NorronorDpManage + "/cfgErrorDataController/updateErrotData.do?metaId={0}&columnName={1}&timeInt={2}&oldData={3}&newData={4}&clname={5}";

        //给服务器发送采集设备信息
        public static string collectEquipmentInformation = CacheConfig.GetLocalConfig().NorronorQuote + "/clientInfoCollectionAction/collection.action?account={0}&date={1}&operatingSystem={2}&screenResolution={3}&systemMemory={4}";
    }
}
