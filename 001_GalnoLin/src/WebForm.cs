/*
 * Hosts a borderless browser window that loads a page by posting the URL's query part along with a
 * time-based token and a derived header. It shows an error label when the loaded page's title
 * looks like an error page. The form itself is exposed to page script, so script can call
 * SwitchWebToDataSearch, SwitchToTarget and SwitchToAnalysis, which forward straight to matching
 * events the host subscribes to. Once loaded, the form registers as an application-wide message
 * filter that stops one message while Ctrl is held. Resizing keeps the form and browser a fixed
 * margin smaller than the parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using GalnoLin.entity;
using Norronor.Core.Utils;
using System.Threading;
using System.Runtime.InteropServices;
namespace GalnoLin
{
    [ComVisible(true)]
    public partial class WebForm : Form, IMessageFilter
    {
        /// <summary>
        /// Holds the last page check; true means the page loaded normally and the error label is
        /// hidden.
        /// </summary>
        protected bool weberror_just = true;
        /// <summary>
        /// URL from the constructor, reused by ResetWebBrowser to load the same page again.
        /// </summary>
        protected string _webUrl = "";

        /// <summary>
        /// 构造函数1
        /// </summary>
        public WebForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 构造函数2
        /// </summary>
        /// <param name="url">网页url</param>

        public WebForm(string url)
        {
            InitializeComponent();
            _webUrl = url;            
            // Set before the first navigation so the page loaded below can call the public Switch
            // methods; the parameterless constructor never sets it.
            webBrowser.ObjectForScripting = this;//将本类（this）对象赋给WEB浏览器对象
            this.SetUrl(url);//将URL应用到WEB浏览器对象
        }

        #region 加载页面===================================================
        /// <summary>
        /// 加载URL
        /// </summary>
        /// <param name="url"></param>
        public void SetUrl(string url)
        {
            // A null URL clears the browser instead of navigating.
            if (url == null)
            {
                webBrowser.Url = null;
                return;
            }
            LoadWebBrowser(url);

        }

        /// <summary>
        /// 加载URL
        /// </summary>
        /// <param name="url">传入路径</param>
        private void LoadWebBrowser(string url)
        {
            // Everything before the first '?' becomes the target address and the rest becomes the
            // POST body. Extra '?' pieces are appended to the body without the '?', so a?b?c gives
            // address a and body bc.
            string resultstring = url;
            string[] results =resultstring.Split(new[] { '?' });
            if (results.Count() > 2)
            {
                for (int i = 2; i < results.Count(); i++)
                {
                    results[1] = results[1] + results[i];
                }
            }
            else if (results.Count() == 1)
            {
                // A URL with no '?' gets an empty body, so results[1] always exists below.
                results = results.Concat(new[] { "" }).ToArray();
            }
            // The token starts as the server time in milliseconds since 1970.
            TimeSpan ts = RemoteUser.serverTime.Subtract(new DateTime(1970, 1, 1, 0, 0, 0));
            long timestamp = Convert.ToInt64(ts.TotalMilliseconds);
            string token = timestamp.ToString();
            // Keeps only the last 10 digits, so 1234567890123 becomes 4567890123.
            token = token.Remove(0, token.Length - 10);
            // The body always ends with the token field, so a URL without a query yields the body
            // &token=4567890123.
            results[1] = results[1]+"&token=" + token;
            // The token and the server date read as an eight-digit yyyyMMdd number are added as
            // integers, and the sum's text is passed to MachineInfo.CreateMD5UniqueID.
            var md5string = (Convert.ToInt64(token)+Convert.ToInt64(RemoteUser.serverTime.ToString("yyyyMMdd"))).ToString();
            var md5Data = MachineInfo.CreateMD5UniqueID(md5string);
            // Passing post data makes this a POST to the address part: the body is sent as
            // form-urlencoded UTF-8, and the derived value goes in the AgdataData header.
            webBrowser.Navigate(results[0], "", Encoding.UTF8.GetBytes(results[1]), "Content-Type: application/x-www-form-urlencoded" + Environment.NewLine + "AgdataData:" + md5Data);
        }
        
        /// <summary>
        /// 窗口加载时，添加消息过滤
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WebForm_Load(object sender, EventArgs e)
        {
            // The filter is registered for the whole application, not just this form, once the
            // form loads.
            Application.AddMessageFilter(this); //注册过滤消息
        }
        #endregion ====================================================


        #region shortcut variable===================================================
        /// <summary>
        /// 捕捉Ctrl+鼠标滚轮
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public bool PreFilterMessage(ref Message m)
        {
            // Returning true stops a message from being dispatched. Only message 522, which the
            // summary ties to the mouse wheel, is stopped, and only while Ctrl is down; everything
            // else passes through.
            if ((ModifierKeys & Keys.Control) == Keys.Control) //判断是否按下Ctrl
            {
                if (m.Msg == 522)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// 设置尺寸
        /// </summary>
        /// <param name="size"></param>
        public void setWebFormSize(Size size)
        {
            // Any Resize event this raises runs WebForm_Resize, which sizes both again from the
            // parent.
            this.Size = size;
            webBrowser.Size = size;
        }

        public void setWebFormText(string text)
        {
            // Replaces the page with the given HTML text instead of navigating.
            webBrowser.DocumentText = text;
        }


       
        #endregion==================================================================

        #region 从网页中打开数据搜索===================================================
        public delegate void GetWebToDatasearch(string msg);

        /// <summary>
        /// Backing delegate for getWebToDatasearch; null until a handler subscribes.
        /// </summary>
        private GetWebToDatasearch getwebtodatasearch = null;
        public event GetWebToDatasearch getWebToDatasearch
        {
            add
            {
                // Same compare-and-swap retry as the other event accessors: combine onto a
                // snapshot, and retry if another thread changed the field first.
                GetWebToDatasearch comparand;
                GetWebToDatasearch handler = this.getwebtodatasearch;
                do
                {
                    comparand = handler;
                    GetWebToDatasearch updated = (GetWebToDatasearch)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange<GetWebToDatasearch>(ref this.getwebtodatasearch, updated, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                GetWebToDatasearch comparand;
                GetWebToDatasearch handler = this.getwebtodatasearch;
                do
                {
                    comparand = handler;
                    GetWebToDatasearch updated = (GetWebToDatasearch)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<GetWebToDatasearch>(ref this.getwebtodatasearch, updated, comparand);
                }
                while (handler != comparand);
            }
        }
        /// <summary>
        /// Called by page script through ObjectForScripting. The delegate is invoked directly, so a
        /// handler must already be subscribed or the call throws NullReferenceException.
        /// </summary>
        public void SwitchWebToDataSearch(string msg)
        {
            getwebtodatasearch(msg);
        }
        #endregion
        #region 从网页中打开数据对象===================================================
        public delegate void GetWebToTarget(int id,string msg);

        private GetWebToTarget getwebtotarget = null;
        public event GetWebToTarget getWebToTarget
        {
            add
            {
                GetWebToTarget comparand;
                GetWebToTarget handler = this.getwebtotarget;
                do
                {
                    comparand = handler;
                    GetWebToTarget updated = (GetWebToTarget)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange<GetWebToTarget>(ref this.getwebtotarget, updated, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                GetWebToTarget comparand;
                GetWebToTarget handler = this.getwebtotarget;
                do
                {
                    comparand = handler;
                    GetWebToTarget updated = (GetWebToTarget)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<GetWebToTarget>(ref this.getwebtotarget, updated, comparand);
                }
                while (handler != comparand);
            }
        }
        /// <summary>
        /// Script entry that forwards an id and a message to getWebToTarget handlers; like the
        /// other Switch methods, it needs a subscriber.
        /// </summary>
        public void SwitchToTarget(int id,string msg)
        {
            getwebtotarget(id, msg);
        }
        #endregion
        #region 从网页中打开定制统计===================================================
        public delegate void GetWebToAnalysis(string tabname, string varietyname);

        private GetWebToAnalysis getwebtoanalysis = null;
        public event GetWebToAnalysis getWebToAnalysis
        {
            add
            {
                GetWebToAnalysis comparand;
                GetWebToAnalysis handler = this.getwebtoanalysis;
                do
                {
                    comparand = handler;
                    GetWebToAnalysis updated = (GetWebToAnalysis)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange<GetWebToAnalysis>(ref this.getwebtoanalysis, updated, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                GetWebToAnalysis comparand;
                GetWebToAnalysis handler = this.getwebtoanalysis;
                do
                {
                    comparand = handler;
                    GetWebToAnalysis updated = (GetWebToAnalysis)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<GetWebToAnalysis>(ref this.getwebtoanalysis, updated, comparand);
                }
                while (handler != comparand);
            }
        }
        /// <summary>
        /// Script entry that forwards a tab name and a variety name to getWebToAnalysis handlers;
        /// it also needs a subscriber.
        /// </summary>
        public void SwitchToAnalysis(string tabname,string varietyname)
        {
            getwebtoanalysis(tabname, varietyname);
        }
        #endregion
        
        #region  私有方法=================================================

        /// <summary>
        /// 执行JavaScript
        /// 参数：webBrowser控件；“方法名（参数1，参数2，...）”
        /// </summary>
        /// <param name="webBrowser"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        private object EXEC_JS(WebBrowser webBrowser, string tag)
        {
            // The tag is split on '|': the first piece names the script function and the rest
            // become string arguments. So f|1|2 calls f with "1" and "2", and a tag without '|'
            // calls the function with no arguments.
            string[] func = tag.Split('|');
            if (func.Length == 1)
            {
                return webBrowser.Document.InvokeScript(func[0]);
            }
            object[] objs = new object[func.Length - 1];
            Array.Copy(func, 1, objs, 0, objs.Length);
            return webBrowser.Document.InvokeScript(func[0], objs);
        }
        #endregion ======================================================

        #region 断网提示===================================================
        public Boolean WebError_Just
        {
            get
            {
                return weberror_just;
            }
            // Setting this drives label1: true hides the network-error label and false shows it.
            set
            {
                weberror_just = value;
                if (value)
                {
                    label1.Visible = false;
                }
                else
                {
                    label1.Visible = true;
                }
            }
        }
        #endregion

        #region webBrowser控件相关设置===================================================
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

            // A title containing any of these markers, such as 404 or 504, marks the page as
            // failed; any other title clears the error.
            if (webBrowser.DocumentTitle.Contains("无法显示") || webBrowser.DocumentTitle.Contains("Apache") || webBrowser.DocumentTitle.Contains("504") || webBrowser.DocumentTitle.Contains("404") || webBrowser.DocumentTitle.Contains("无法访问"))
            {
                WebError_Just = false;
            }
            else
            {
                WebError_Just = true;
            }
        }

        public void ResetWebBrowser()
        {
            // Loads the constructor's URL again, through the same token and header steps as the
            // first load.
            this.SetUrl(_webUrl);
        }
        
        /// <summary>
        /// 从WEB浏览器复制入WIN
        /// </summary>
        public bool EnableCopyFromBicWebBrowser
        {
            // Write-only; forwards to the browser control, which the designer sets to false.
            set {
                webBrowser.EnableCopyFromWeb = value;            
            }
        }

        /// <summary>
        /// 从WIN粘贴入WEB浏览器
        /// </summary>
        public bool EnableStickFromNorronorWebBrowser
        {
            set {
                webBrowser.EnableStickFromWeb = value;            
            }
        }
        

        #region 控件自适应
        private void WebForm_Resize(object sender, EventArgs e)
        {
            // Keeps form and browser 8 pixels narrower and 4 pixels shorter than the parent; the
            // form must have a parent when this runs.
            this.Size = new Size(this.Parent.Size.Width-8, this.Parent.Size.Height-4);
            this.webBrowser.Size = new Size(Parent.Size.Width - 8, Parent.Size.Height - 4);
        }
        #endregion
        #endregion
    }
}
