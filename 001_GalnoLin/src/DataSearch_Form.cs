/*
 * Hosts the table browser: a left pane with three trees (industry chain, data type, my collection)
 * and a right pane of closable tabs, each holding one DataSearchUserControl for one table.
 * Choosing a tree item goes through OnItemChanged or OnItemChangedHeader, which read the selected
 * node via GetSelectedNode into lastSelectedNode and then open a new tab or reuse the one recorded
 * in openningData under the table's meta_id. Collecting and uncollecting post to the remote
 * service first, then edit the collection tree and flag the affected open tabs. The industry tree
 * is a shared instance from the application context, so it exists only after Load; collectTreeRate
 * is static and must be filled before collection XML is turned into nodes.
 */
using GalnoLin.Analysis.MyChart;
using GalnoLin.Common;
using GalnoLin.DataSearch;
using GalnoLin.entity;
using GalnoLin.IO;
using GalnoLin.UI.DataSearch;
using Norronor.Core.Utils;
using Ionic.Zip;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ThoughtWorks.QRCode.Codec;

namespace GalnoLin
{
	/// <summary>
	/// 表格查看表单
	/// </summary>
	public class DataSearch_Form : Form, IDataSearch
	{
		/// <summary>
		/// Signature of the showMakeAnalysisForm event, which relays the string each tab control
		/// passes through its showAnalysisForm event.
		/// </summary>
		public delegate void ShowMakeAnalysisForm(string enddraw, EventArgs e);

		/// <summary>
		/// Cleared while OnItemChanged runs and set back in its finally block, even when opening
		/// the table fails.
		/// </summary>
		private bool just = true;

		/// <summary>
		/// Created empty in the constructor.
		/// </summary>
		protected DataTable dataTable;

		protected RemoteTableInfo rti;

		protected static string path = System.Windows.Forms.Application.StartupPath;

		//我的收获的用户收藏xml文件存放位置
		protected static string collectinFilePath = Path.Combine(path, "Data\\MyData.xml");

		/// <summary>
		/// Static, so every instance of the form shares it. It is filled by initCollectionTree
		/// before the collection XML is parsed, so XmlToNode and LoadTreeNodesFromXml can copy each
		/// table's updatenum into its tag by matching cyl_id.
		/// </summary>
		protected static List<MyCollectTree> collectTreeRate = new List<MyCollectTree>();

		/// <summary>
		/// Read once when the form is constructed; it is substituted for the &lt;username&gt;
		/// placeholder in the collection URLs.
		/// </summary>
		protected string account = RemoteUser.account;

		private TimeUpdate timeUpdate = TimeUpdate.None;

		/// <summary>
		/// Shared hand-off between the tree handlers: GetSelectedNode and GoThroughTheTree write
		/// it, and UserControlAdding builds the tab name from it and its parent.
		/// </summary>
		protected TreeNode lastSelectedNode;

		/// <summary>
		/// Not created by this form; InitIndustryOnActivedForm takes it from the application
		/// context, so it stays null until Load.
		/// </summary>
		protected NorronorTreeView industry;

		/// <summary>
		/// Set true by OnItemChanged and false by OnItemChangedHeader, which records which of the
		/// two paths opened the last tab.
		/// </summary>
		protected bool bFormatFlag = true;

		/// <summary>
		/// 保存各个TabPage，以及在tabPage中显示的表id，若点击同样的表，则直接切换至已有的tabPage
		/// </summary>
		protected Dictionary<long, string> openningData = new Dictionary<long, string>();

		/// <summary>
		/// Captured on right-click so "close other tabs" knows which tab was under the cursor.
		/// </summary>
		protected Point _norronorTabControlMouseLocation;

		/// <summary>
		/// While true, TabPageClose does not move the selection after each removal, so a batch
		/// close does not reselect a tab at every step.
		/// </summary>
		protected bool isClosingManyTabs;

        /// <summary>
        /// Win32 call that returns the thread id of the window's creator and writes its process id
        /// to ID.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto, ExactSpelling = false)]
		public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);

		/// <summary>
		/// Both trees are loaded inside one try, so if the type tree fails the collection tree is
		/// skipped and only the network message is shown.
		/// </summary>
		public DataSearch_Form()
		{
			InitializeComponent();
			this.dataTable = new DataTable();
			try
			{
				initTypeTree(this.norronorTreeView_type);
				initCollectionTree(this.norronorTreeView_mycollection);
			}
			catch
			{
				MessageBox.Show("网络异常请重新登录！");
			}
		}

		public event ShowMakeAnalysisForm showMakeAnalysisForm;

		public event EventHandler<CustomEventArgs<GalnoLin.DataSearch.DataSearchUserControl.SelectData>> onGenerateChart;

		/// <summary>
		/// Sets the same item handler on all three trees and routes every header change to
		/// OnItemChangedHeader. It uses industry, so it must be set only after Load.
		/// </summary>
		public NorronorTreeView.OnItemChanged ITEMCHANGED
		{
			set
			{
				norronorTreeView_type.ITEMCHANGED = value;
				industry.ITEMCHANGED = value;
				norronorTreeView_mycollection.ITEMCHANGED = value;
				//setChangedHeaderFunc
				industry.onItemHeaderChanged = new NorronorTreeView.OnItemChanged(this.OnItemChangedHeader);
				norronorTreeView_type.onItemHeaderChanged = new NorronorTreeView.OnItemChanged(this.OnItemChangedHeader);
				norronorTreeView_mycollection.onItemHeaderChanged = new NorronorTreeView.OnItemChanged(this.OnItemChangedHeader);
			}
		}

		private System.ComponentModel.IContainer components = null;

		protected System.Windows.Forms.TabControl tabControl1;

		private System.Windows.Forms.TabPage tabPage2;

		private GalnoLin.Common.NorronorTreeView norronorTreeView_type;

		private System.Windows.Forms.TabPage tabPage3;

		private GalnoLin.Common.NorronorTreeView norronorTreeView_mycollection;

		private System.Windows.Forms.TabPage tabPage1;

		private System.Windows.Forms.TextBox searchTextBox2;

		private System.Windows.Forms.Button searchButton;

		private System.Windows.Forms.DataGridViewTextBoxColumn 时间;

		private System.Windows.Forms.Panel panel1;

		private System.Windows.Forms.Panel keywordpanel;

		private GalnoLin.Controls.NorronorTabControlEx norronorTabControlEx1;

		private System.Windows.Forms.Label label_EmptyData;

		private System.Windows.Forms.Panel panel2;

		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;

		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;

		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;

		/// <summary>
		/// Serialises one tree node into xmltemp. A node with a TreeItemTag becomes an Item element
		/// holding its text and its id, cyl_id and qa_id attributes; dt_id and updateRate are not
		/// written. Any other node becomes a Level element whose item attribute holds its text. A
		/// Level is appended only inside the child loop, so an untagged node with no children
		/// writes nothing.
		/// </summary>
		public static XmlElement NodeToXml(XmlDocument xmlDoc, TreeNode node, XmlElement xmltemp)
		{
			if (node != null)
			{
				XmlElement xmlElement = null;
				XmlAttribute xmlAttribute = null;
				XmlAttribute xmlAttribute2 = null;
				XmlAttribute xmlAttribute3 = null;
				if (node.Tag != null)
				{
					xmlElement = xmlDoc.CreateElement("Item");
					xmlElement.InnerText = node.Text;
					xmlAttribute = xmlDoc.CreateAttribute("id");
					long meta_id = ((GalnoLin.Common.NorronorTreeView.TreeItemTag)node.Tag).meta_id;
					xmlAttribute.Value = meta_id.ToString();
					xmlElement.SetAttributeNode(xmlAttribute);
					xmlAttribute2 = xmlDoc.CreateAttribute("cyl_id");
					long cyl_id = ((GalnoLin.Common.NorronorTreeView.TreeItemTag)node.Tag).cyl_id;
					xmlAttribute2.Value = cyl_id.ToString();
					xmlElement.SetAttributeNode(xmlAttribute2);
					xmlAttribute3 = xmlDoc.CreateAttribute("qa_id");
					long qa_id = ((GalnoLin.Common.NorronorTreeView.TreeItemTag)node.Tag).qa_id;
					xmlAttribute3.Value = qa_id.ToString();
					xmlElement.SetAttributeNode(xmlAttribute3);
					xmltemp.AppendChild(xmlElement);
				}
				else
				{
					xmlElement = xmlDoc.CreateElement("Level");
					xmlAttribute = xmlDoc.CreateAttribute("item");
					xmlAttribute.Value = node.Text;
					xmlElement.SetAttributeNode(xmlAttribute);
					foreach (TreeNode treeNode in node.Nodes)
					{
						DataSearch_Form.NodeToXml(xmlDoc, treeNode, xmlElement);
						xmltemp.AppendChild(xmlElement);
					}
				}
			}
			return xmltemp;
		}

		public static void initTypeTree(NorronorTreeView tree)
		{
			ClientDB instance = ClientDB.GetInstance();
			// The returned position is only a head: insertion starts at its Next, and the head is
			// closed once the walk ends.
			ClientDB.TreePostion tree2 = instance.GetTree(CacheConfig.GetLocalConfig().TYPE_TREE_NAME);
			ClientDB.TreePostion treePostion = tree2;
			if (tree2 != null)
			{
				treePostion = treePostion.Next;
				while (treePostion != null)
				{
					tree.InsertNodeItem(treePostion.Value);
					treePostion = treePostion.Next;
				}
				tree2.Close();
			}
		}

		/// <summary>
		/// Fetches the collection XML for the account, builds nodes through XmlToNode, and groups
		/// top-level entries whose names appear in RemoteUser.countyNameList under a "全国县域数据" node.
		/// That node is added last, and only if it has children.
		/// </summary>
		public void initCollectionTree(NorronorTreeView tree)
		{
			string text = RemoteServices.CollectionTreeURL;
			text = text.Replace("<username>", this.account);
			// Must run before XmlToNode below, which reads collectTreeRate to set each item's
			// updateRate.
			collectTreeRate = MyCollectTree.GetResourceUrl(this.account);
			HttpData httpData = new HttpData();
			string xmlContent = httpData.ReadUrl(text);
			XmlDocument xmlDocument = new XmlDocument();
			// Clearing the resolver keeps the document from fetching external DTDs or entities
			// while it parses.
			xmlDocument.XmlResolver = null;
			xmlDocument.LoadXml(xmlContent);
			XmlNode xmlNode = xmlDocument.SelectSingleNode("Root");
			if (xmlNode != null)
			{
				TreeNode treeNode = null;
				TreeNode treeNode2 = new TreeNode("全国县域数据");
				foreach (XmlNode xmlNode2 in xmlNode.ChildNodes)
				{
					treeNode = XmlToNode(xmlNode2);
					if (RemoteUser.countyNameList.Contains(treeNode.Text))
					{
						treeNode2.Nodes.Add(treeNode);
					}
					else
					{
						tree.Nodes.Add(treeNode);
					}
				}
				if (treeNode2.Nodes.Count > 0)
				{
					tree.Nodes.Add(treeNode2);
				}
			}
		}

		/// <summary>
		/// Same grouping as initCollectionTree, but the XML comes from a local file; a missing file
		/// leaves the tree unchanged.
		/// </summary>
		public static void LoadXmlToTree(string xmlPath, System.Windows.Forms.TreeView tv)
		{
			if (File.Exists(xmlPath))
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.Load(xmlPath);
				TreeNode treeNode = null;
				XmlNode xmlNode = xmlDocument.GetElementsByTagName("Root")[0];
				TreeNode treeNode2 = new TreeNode("全国县域数据");
				foreach (XmlNode xmlNode2 in xmlNode.ChildNodes)
				{
					treeNode = XmlToNode(xmlNode2);
					if (RemoteUser.countyNameList.Contains(treeNode.Text))
					{
						treeNode2.Nodes.Add(treeNode);
					}
					else
					{
						tv.Nodes.Add(treeNode);
					}
				}
				if (treeNode2.Nodes.Count > 0)
				{
					tv.Nodes.Add(treeNode2);
				}
			}
		}

		/// <summary>
		/// 把xml节点转化为TreeView控件节点
		/// </summary>
		/// <param name="xmlNode">xml节点</param>
		/// <returns>TreeView节点</returns>
		public static TreeNode XmlToNode(XmlNode xmlNode)
		{
			TreeNode treeNode = new TreeNode();
			if (xmlNode.NodeType != XmlNodeType.Text)
			{
				treeNode = new TreeNode(xmlNode.Attributes["item"].Value);
				TreeNode treeNode2;
				foreach (XmlNode xmlNode2 in xmlNode)
				{
					treeNode2 = new TreeNode();
					if (xmlNode2.FirstChild.NodeType == XmlNodeType.Text)
					{
						GalnoLin.Common.NorronorTreeView.TreeItemTag treeItemTag = new GalnoLin.Common.NorronorTreeView.TreeItemTag();
						treeItemTag.meta_id = long.Parse(xmlNode2.Attributes["id"].Value);
						treeItemTag.cyl_id = long.Parse(xmlNode2.Attributes["cyl_id"].Value);
						treeItemTag.dt_id = long.Parse(xmlNode2.Attributes["cyl_id"].Value);
						if (xmlNode2.Attributes["qa_id"] != null)
						{
							treeItemTag.qa_id = long.Parse(xmlNode2.Attributes["qa_id"].Value);
						}
						else
						{
							treeItemTag.qa_id = 0L;
						}
						// The first rate entry with a matching cyl_id wins. With no match,
						// updateRate keeps the tag's default value.
						IEnumerable<long> source = from d in DataSearch_Form.collectTreeRate
												   where d.cyl_news_id == treeItemTag.cyl_id
												   select d.updatenum;
						if (source.Count<long>() > 0)
						{
							treeItemTag.updateRate = source.First<long>();
						}
						treeNode2.Text = xmlNode2.InnerText;
						treeNode2.Tag = treeItemTag;
						treeNode.Nodes.Add(treeNode2);
					}
					else
					{
						treeNode2 = DataSearch_Form.XmlToNode(xmlNode2);
						treeNode.Nodes.Add(treeNode2);
					}
				}
			}
			return treeNode;
		}

		/// <summary>
		/// 把根节点下的子节点转化为TreeView控件节点
		/// </summary>
		/// <param name="node">XML根节点</param>
		/// <returns>TreeView根节点</returns>
		public static TreeNode LoadTreeNodesFromXml(XmlNode node)
		{
			TreeNode treeNode = null;
			if (node != null)
			{
				treeNode = new TreeNode(node.InnerText);
				TreeNode treeNode2;
				IEnumerable<long> source;
				if (string.Equals(node.Name, "Level"))
				{
					if (node.HasChildNodes)
					{
						treeNode2 = null;
						foreach (XmlNode node2 in node.ChildNodes)
						{
							treeNode2 = DataSearch_Form.LoadTreeNodesFromXml(node2);
							if (treeNode2 != null)
							{
								treeNode.Nodes.Add(treeNode2);
							}
						}
					}
				}
				else if (string.Equals(node.Name, "Item"))
				{
					GalnoLin.Common.NorronorTreeView.TreeItemTag treeItemTag = new GalnoLin.Common.NorronorTreeView.TreeItemTag();
					treeItemTag.meta_id = long.Parse(node.Attributes["id"].Value);
					treeItemTag.cyl_id = long.Parse(node.Attributes["cyl_id"].Value);
					treeItemTag.dt_id = long.Parse(node.Attributes["cyl_id"].Value);
					if (node.Attributes["qa_id"] != null)
					{
						treeItemTag.qa_id = long.Parse(node.Attributes["qa_id"].Value);
					}
					else
					{
						treeItemTag.qa_id = 0L;
					}
					source = from d in DataSearch_Form.collectTreeRate
							 where d.cyl_news_id == treeItemTag.cyl_id
							 select d.updatenum;
					if (source.Count<long>() > 0)
					{
						treeItemTag.updateRate = source.First<long>();
					}
					treeNode.Tag = treeItemTag;
				}
			}
			return treeNode;
		}

		/// <summary>
		/// 序列化树结构，并保存到xml文件中
		/// </summary>
		/// <param name="xmlPath">xml文件路径</param>
		/// <param name="tv">树控件</param>
		public static void SaveTreeToFile(string xmlPath, System.Windows.Forms.TreeView tv)
		{
			XmlDocument xmlDocument = new XmlDocument();
			XmlElement xmlElement = xmlDocument.CreateElement("Root");
			foreach (TreeNode treeNode in tv.Nodes)
			{
				DataSearch_Form.NodeToXml(xmlDocument, treeNode, xmlElement);
			}
			xmlDocument.AppendChild(xmlElement);
			xmlDocument.Save(xmlPath);
		}

		/// <summary>
		/// Tries an exclusive open: success means no other handle is open. Any failure returns
		/// true, including a missing file or a denied path.
		/// </summary>
		public static bool IsFileInUse(string fileName)
		{
			bool result = true;
			FileStream fileStream = null;
			try
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None);
				result = false;
			}
			catch
			{
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
			return result;
		}

		/// <summary>
		/// Writes through ExcelHelper; NaN and DBNull cells get the given placeholder, or the user's
		/// chosen one. Errors are shown to the user and the method returns false; it does not throw.
		/// </summary>
		public static bool SaveDataTableToExcel(DataTable excelTable, string filePath, string filename, object sender, string excelEmptyDataFormat = null)
		{
			// The cast of sender and the placeholder lookup both run inside the try, so a bad
			// sender or a missing setting also ends in the message box and a false result.
			try
			{
				ExcelHelper.SaveDataTableToExcel(excelTable, filePath, filename, (List<string>)sender, null, excelEmptyDataFormat ?? UserSettings.ExcelEmptyDataCollection[UserSettings.ExcelEmptyDataFormat]);
			}
			catch (Exception ex)
			{
				MessageBox.Show("导出Excel出错！错误原因：" + ex.Message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			return true;
		}

		/// <summary>  
		/// 根据传入字串进行年月日分隔成功，返回时间相关的整值  
		/// </summary>  
		/// <param name="time">要分隔的年月日格式字串</param>  
		/// <returns>返回分隔后的整值</returns>  
		private static string GetIntTimeFromGridString(string time)
		{
			int num = 0;
			if (!string.IsNullOrEmpty(time))
			{
				num = Convert.ToInt32(time.Substring(0, 4));
				if (time.Contains("月"))
				{
					num = num * 100 + Convert.ToInt32(time.Substring(time.IndexOf("月") + "月".Length, 2));
				}
				if (time.Contains("日"))
				{
					num = num * 100 + Convert.ToInt32(time.Substring(time.IndexOf("日") + "日".Length, 2));
				}
			}
			return Convert.ToString(num);
		}

		/// <summary>
		/// Opens a tab for the table in read-only mode (HasPermission false), or switches to the
		/// tab that is already open. The collection flag is not set and errors are dropped quietly.
		/// </summary>
		public void OnItemChangedHeader(GalnoLin.Common.NorronorTreeView.TreeItemTag tag)
		{
			bFormatFlag = false;
			try
			{
				DataSearchUserControl userControl = null;
				TabPage tabPage = null;
				long id = tag.meta_id;
				if (openningData.Keys.Contains(tag.meta_id))
				{
					tabPage = this.norronorTabControlEx1.TabPages[this.openningData[tag.meta_id]];
				}
				else
				{
					tabPage = new TabPage();
					userControl = InitializationUserControl(userControl);
                    GetSelectedNode();
					userControl.SelectedTreeNode = this.lastSelectedNode;
					userControl.HasPermission = false;
					UserControlAdding(userControl, tabPage, id);
					// BeginInvoke puts the click report and the update-rate refresh after the
					// current message, so the tab is added and selected first. The lambda reads
					// lastSelectedNode when it runs, not when it is queued.
					this.BeginInvoke((MethodInvoker)(() => NodeClickCollection(this.lastSelectedNode)));
				}
				this.norronorTabControlEx1.SelectTab(tabPage);
			}
			catch (Exception ex)
			{
				ex.ToString();
			}

		}

		/// <summary>
		/// Opens or refreshes a table with full access. For a table already open, it points the
		/// existing control at the new node and reloads it. Otherwise it builds a control, marks it
		/// collected if a node with the same full path exists in the collection tree, and adds a
		/// tab. Any exception ends in a single message box.
		/// </summary>
		public void OnItemChanged(GalnoLin.Common.NorronorTreeView.TreeItemTag tag)
		{
			bFormatFlag = true;
			this.just = false;
			try
			{
				// GetSelectedNode reads whichever tree tabControl1 is showing, so the caller must
				// have that tab selected before calling.
				this.GetSelectedNode();
				DataSearchUserControl userControl = null;
				TabPage tabPage = null;
				long id = tag.meta_id;
				if (this.openningData.Keys.Contains(tag.meta_id))
				{
					tabPage = this.norronorTabControlEx1.TabPages[this.openningData[tag.meta_id]];
					userControl = (DataSearchUserControl)tabPage.Controls[this.openningData[tag.meta_id]];
					userControl.SelectedTreeNode = this.lastSelectedNode;
			
                    this.lastSelectedNode = userControl.SelectedTreeNode;
				
				
					userControl.RefreshData();
				}
				else
				{
					tabPage = new TabPage();
					userControl = this.InitializationUserControl(userControl);
					this.GetSelectedNode();
					if (this.norronorTreeView_mycollection.SearchNodes((TreeNode node) => node.FullPath.Equals(this.lastSelectedNode.FullPath)).Count > 0)
					{
						userControl.IsCollectedTreeNode = true;
					}
					else
					{
						userControl.IsCollectedTreeNode = false;
					}
					userControl.SelectedTreeNode = this.lastSelectedNode;
					userControl.HasPermission = true;
					this.UserControlAdding(userControl, tabPage, id);
					this.BeginInvoke((MethodInvoker)(() => NodeClickCollection(this.lastSelectedNode)));
				}
				this.norronorTabControlEx1.SelectTab(tabPage);
			}
			catch (Exception)
			{
				MessageBox.Show("读取表格出现异常");
			}
			finally
			{
				this.just = true;
			}
		}

		/// <summary>
		/// Returns a tree only while the form is visible: INDUSTRY maps to the shared industry tree
		/// and BALANCED to the type tree; any other value, or a hidden form, gives null.
		/// </summary>
		public ITableTree GetTree(USER_TREE utree)
		{
			ITableTree result = null;
			if (this.Visible)
			{
				if (utree != USER_TREE.INDUSTRY)
				{
					if (utree == USER_TREE.BALANCED)
					{
						result = this.norronorTreeView_type;
					}
				}
				else
				{
					result = this.industry;
				}
			}
			return result;
		}

		/// <summary>
		/// This form does not provide a grid, time or file export through IDataSearch; SetData and
		/// SetTableHeaders below accept input and return 0.
		/// </summary>
		public ITableGrid GetGrid()
		{
			throw new NotSupportedException();
		}

		public DateTime GetTime(GalnoLin.UI.DataSearch.TIME_TYPE tt)
		{
			throw new NotSupportedException();
		}

		public int WriteToFile(string writeTo)
		{
			throw new NotSupportedException();
		}

		public int SetData(DataTable dt)
		{
			return 0;
		}

		public int SetTableHeaders(string[] headers)
		{
			int result = 0;
			return result;
		}

		/// <summary>
		/// Selects the node whose FullPath equals node, but only if exactly one matches; otherwise
		/// the current selection is kept. Then, if the user may view that table, it walks down
		/// first children to a leaf and opens it through OnItemChanged.
		/// </summary>
		public void SwitchTable(GalnoLin.Common.NorronorTreeView tv, string node)
		{
			List<TreeNode> list = tv.SearchNodes((TreeNode temp) => temp.FullPath.Equals(node));
			if (list.Count == 1)
			{
				tv.SelectedNode = list[0];
			}
			GalnoLin.Common.NorronorTreeView.TreeItemTag treeItemTag = tv.SelectedNode.Tag as GalnoLin.Common.NorronorTreeView.TreeItemTag;
			if (treeItemTag != null)
			{
				if (tv.IsTableValid(treeItemTag.meta_id))
				{
					while (tv.SelectedNode.FirstNode != null)
					{
						tv.SelectedNode = tv.SelectedNode.FirstNode;
					}
					this.OnItemChanged((GalnoLin.Common.NorronorTreeView.TreeItemTag)tv.SelectedNode.Tag);
				}
				else
				{
					MessageBox.Show("对不起！您没有权限查看该表。\n如需帮助，请联系右上角的客服人员。");
				}
			}
		}

		public void ChangeTabcontrol(string tabpageName)
		{
			// First throws if no tab has that text, so the caller must pass an existing tab title.
			this.tabControl1.SelectedTab = (from d in this.tabControl1.TabPages.Cast<TabPage>()
											where d.Text == tabpageName
											select d).First<TabPage>();
		}

		private void searchButton_Click(object sender, EventArgs e)
		{
			// Switches to the industry tab first, because the result dialog works on the industry
			// tree and opens tables through this form.
			this.ChangeTabcontrol("产业链");
			SearchResult searchResult = new SearchResult(this.searchTextBox2.Text, this.industry, this);
			searchResult.ShowDialog();
			this.searchTextBox2.Text = "";
		}

		private void searchTextBox2_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Return)
			{
				this.searchButton_Click(sender, e);
			}
		}

		/// <summary>
		/// The industry tree is one shared control, and a control can have only one parent. Each
		/// form therefore adds it on activation, and InitIndustryOnUnActivedForm detaches it again.
		/// Right-click on the two browse trees means "collect"; on the collection tree it means
		/// "uncollect".
		/// </summary>
		public void InitIndustryOnActivedForm()
		{
			this.industry = Program.GalnoLinlicationContext.GetInstance().TREEVIEW;
			this.industry.Name = "treeIndustry";
			this.industry.ItemHeight = 18;
			this.industry.Dock = DockStyle.Fill;
			this.tabPage1.Controls.Add(this.industry);
			this.industry.RightClick = new GalnoLin.Common.NorronorTreeView.OnSaveNode(this.OnTreeSaveNode);
			this.norronorTreeView_type.RightClick = new GalnoLin.Common.NorronorTreeView.OnSaveNode(this.OnTreeSaveNode);
			this.norronorTreeView_mycollection.RightClick = new GalnoLin.Common.NorronorTreeView.OnSaveNode(this.OnDiscollectNode);
		}

		public void InitIndustryOnUnActivedForm()
		{
			this.tabPage1.Controls.Remove(this.industry);
			this.industry.Parent = null;
			this.industry.Hide();
		}

		/// <summary>
		/// The industry tree must be attached before its privilege and main-tree flag are set,
		/// since industry is null until InitIndustryOnActivedForm runs.
		/// </summary>
		private void DataSearch_Form_Load(object sender, EventArgs e)
		{
			InitIndustryOnActivedForm();
			this.industry.Privilege = RemoteUser.privilege;
			this.industry.bMainTree = true;
			this.norronorTreeView_type.Location = new Point(6, 6);
			this.norronorTreeView_type.Name = "treeBalanced";
			this.norronorTreeView_type.ItemHeight = 18;
			this.norronorTreeView_mycollection.ItemHeight = 18;
			this.norronorTreeView_type.Parent = this.tabPage2;
			this.tabPage2.Controls.Add(this.norronorTreeView_type);
			this.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// Finds the table in the main tree by meta_id, reports the click to the server with type 1
		/// and the table's cyl_id, and refreshes the update-rate display in the collection tree if
		/// the table is in the collected rate list. treenode must have a tag.
		/// </summary>
		private void NodeClickCollection(TreeNode treenode)
		{
			List<TreeNode> list = Program.GalnoLinlicationContext.GetInstance().TREEVIEW.SearchNodes((TreeNode node) => node.Tag != null && node.Tag.GetType().Equals(treenode.Tag.GetType()) && ((GalnoLin.Common.NorronorTreeView.TreeItemTag)node.Tag).meta_id == ((GalnoLin.Common.NorronorTreeView.TreeItemTag)treenode.Tag).meta_id);
			if (list != null && list.Count > 0 && list[0].Tag != null)
			{
				GalnoLin.Common.NorronorTreeView.TreeItemTag treeItemTag = list[0].Tag as GalnoLin.Common.NorronorTreeView.TreeItemTag;
				SendToServerTreeClick(1, treeItemTag.cyl_id);
				IEnumerable<MyCollectTree> source = from d in DataSearch_Form.collectTreeRate
													where d.table_meta_id == treeItemTag.meta_id
													select d;
				if (source.Count<MyCollectTree>() > 0)
				{
					this.norronorTreeView_mycollection.UpdateTreeNodeupdateRate(treeItemTag.meta_id);
				}
			}
		}
		private void DataSearch_Form_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		private void DataSearch_Form_Shown(object sender, EventArgs e)
		{
			// Index 1 makes GetSelectedNode read the type tree while the first permitted table
			// opens; after that the industry tab is shown again.
			this.tabControl1.SelectedIndex = 1;
			this.OpenFirstPermissionNode(this.norronorTreeView_type);
			this.tabControl1.SelectedIndex = 0;
		}

		

		/// <summary>
		/// Searches tv depth first for a table the user may view. If none is found, it opens the
		/// first permitted industry chain instead, expanding down its first children to a leaf. Any
		/// exception, including finding nothing in either tree, is reported as having no industry
		/// chain permission.
		/// </summary>
		private void OpenFirstPermissionNode(NorronorTreeView tv)
		{
			try
			{
				foreach (TreeNode item in tv.Nodes)
				{
					if (this.GoThroughTheTree(item))
					{
						break;
					}
				}
				if (this.lastSelectedNode != null)
				{
					tv.SelectedNode = this.lastSelectedNode;
				}
				else
				{
					// Selecting index 0 here makes the OnItemChanged call below read the industry
					// tree's selection, which is set just after.
					this.tabControl1.SelectedIndex = 0;
					TreeNode node = this.industry.Nodes[0];
					for (node = FindFirstOpendIndustryItem(this.industry.Nodes);

						node.FirstNode != null; node = node.FirstNode)
					{
						node.Expand();
					}
					this.industry.SelectedNode = node;
					this.lastSelectedNode = node;
				}
				this.OnItemChanged((GalnoLin.Common.NorronorTreeView.TreeItemTag)this.lastSelectedNode.Tag);
			}
			catch (Exception)
			{
				MessageBox.Show("您没有任何产业链权限，请联系右上角客户经理！");
			}
		}

		/// <summary>
		/// Top-level nodes tagged with a long are chain ids; the first with privilege value 1 is
		/// returned. The "全国县域数据" group is searched recursively. A node with any other tag type, or
		/// no match, gives null.
		/// </summary>
		public static TreeNode FindFirstOpendIndustryItem(TreeNodeCollection source)
		{
			TreeNode treeNode = null;
			if (source != null)
			{
				long num = 0L;
				foreach (TreeNode treeNode2 in source)
				{
					if (typeof(long).Equals(treeNode2.Tag.GetType()))
					{
						num = (long)treeNode2.Tag;
						if (RemoteUser.PriviegeMap[num] != 1)
						{
							continue;
						}
						treeNode = treeNode2;
						break;
					}
					else
					{
						if (treeNode2.Text.Equals("全国县域数据"))
						{
							treeNode = FindFirstOpendIndustryItem(treeNode2.Nodes);
						}
					}
				}
			}
			return treeNode;
		}

		/// <summary>
		/// Returns true as soon as a tagged node passes the industry tree's permission check,
		/// leaving it in lastSelectedNode. Untagged nodes count as folders and are searched
		/// recursively, and tagged nodes are not descended into.
		/// </summary>
		private bool GoThroughTheTree(TreeNode nodes)
		{
			bool result = false;
			foreach (TreeNode treeNode in nodes.Nodes)
			{
				if (treeNode.Tag != null)
				{
					long id = ((GalnoLin.Common.NorronorTreeView.TreeItemTag)treeNode.Tag).meta_id;
					if (!this.industry.IsTableValid(id))
					{
						continue;
					}
					this.lastSelectedNode = treeNode;
					result = true;
					break;
				}
				else
				{
					if (this.GoThroughTheTree(treeNode))
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Fire-and-forget click counter: the response is read and ignored.
		/// </summary>
		private void SendToServerTreeClick(int type, long cyl_id)
		{
			HttpData httpData = new HttpData();
			string address = string.Format(RemoteServices.DataSearchClickAmountUrl, RemoteUser.account, type.ToString(), cyl_id.ToString());
			httpData.ReadUrl(address);
		}

		/// <summary>
		/// Copies every table under node into the collection tree, keeping its path. items holds
		/// the texts from the root down to node; a leaf is inserted at that path and gets its ids
		/// copied. One list is reused across siblings, which is fine because each call either
		/// copies it with ToArray or builds its own list before it recurses.
		/// </summary>
		private void AddCollectionTreeNodeChilds(TreeNode node, List<string> items)
		{
			if (node.FirstNode == null)
			{
				long meta_id = ((GalnoLin.Common.NorronorTreeView.TreeItemTag)node.Tag).meta_id;
				TreeNode treeNode = this.norronorTreeView_mycollection.InsertNodeItem(items.ToArray());
				if (treeNode != null)
				{
					treeNode.Tag = new GalnoLin.Common.NorronorTreeView.TreeItemTag();
					((GalnoLin.Common.NorronorTreeView.TreeItemTag)treeNode.Tag).meta_id = meta_id;
					((GalnoLin.Common.NorronorTreeView.TreeItemTag)treeNode.Tag).qa_id = ((GalnoLin.Common.NorronorTreeView.TreeItemTag)node.Tag).qa_id;
					((GalnoLin.Common.NorronorTreeView.TreeItemTag)treeNode.Tag).cyl_id = ((GalnoLin.Common.NorronorTreeView.TreeItemTag)node.Tag).cyl_id;
					((GalnoLin.Common.NorronorTreeView.TreeItemTag)treeNode.Tag).dt_id = ((GalnoLin.Common.NorronorTreeView.TreeItemTag)node.Tag).dt_id;
				}
			}
			else
			{
				List<string> list = new List<string>();
				foreach (TreeNode treeNode2 in node.Nodes)
				{
					list.Clear();
					list.AddRange(items);
					list.Add(treeNode2.Text);
					this.AddCollectionTreeNodeChilds(treeNode2, list);
				}
			}
		}

		/// <summary>
		/// Removes the node, then keeps removing each parent that has been left without children.
		/// For example, uncollecting the only table under "A &gt; B" removes the table, then B,
		/// then A.
		/// </summary>
		private void RemoveCollectionTreeNodeChilds(TreeNode node)
		{
			TreeNode treeNode = null;
			treeNode = node.Parent;
			node.Remove();
			if (treeNode != null && treeNode.FirstNode == null)
			{
				this.RemoveCollectionTreeNodeChilds(treeNode);
			}
		}

		/// <summary>
		/// sign 1 posts a collect request with the comma-joined cyl_ids; any other value posts a
		/// cancel. The ids are returned on success. The call returns null only when the reply's
		/// result/state text is not "true"; an empty reply counts as success.
		/// </summary>
		private string CollectionToWeb(TreeNode node, int sign)
		{
			string address = null;
			string text = string.Empty;
			text = this.GetTreeNodesIds(node, text, GalnoLin.Common.NorronorTreeView.TreeItemTagType.Cyl_id);
			if (sign == 1)
			{
				address = RemoteServices.collection;
				address = address.Replace("<ids>", text);
			}
			else
			{
				address = RemoteServices.cancelcollection;
				address = address.Replace("<id>", text);
			}
			address = address.Replace("<username>", this.account);
			HttpData httpData = new HttpData();
			string text2 = httpData.ReadUrlByPost(address);
			if (!string.IsNullOrEmpty(text2))
			{
				XmlDocument xmlDocument = new XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.LoadXml(text2);
				XmlNode xmlNode = null;
				xmlNode = xmlDocument.SelectSingleNode("result/state");
				string value = xmlNode.FirstChild.Value;
				if (value != "true")
				{
					return null;
				}
			}
			return text;
		}

		/// <summary>
		/// Collects the chosen id of every tagged node under tn, joined by commas in tree order. A
		/// tagged node ends the descent. For example, untagged "A" with leaves of cyl_id 5 and 9
		/// gives "5,9". Nodes with other tag types add nothing.
		/// </summary>
		private string GetTreeNodesIds(TreeNode tn, string ids, GalnoLin.Common.NorronorTreeView.TreeItemTagType tagType)
		{
			if (tn.Tag != null && typeof(GalnoLin.Common.NorronorTreeView.TreeItemTag).Equals(tn.Tag.GetType()))
			{
				GalnoLin.Common.NorronorTreeView.TreeItemTagType treeItemTagType = tagType;
				switch (treeItemTagType)
				{
					case GalnoLin.Common.NorronorTreeView.TreeItemTagType.Cyl_id:
						if (string.IsNullOrEmpty(ids))
						{
							ids += ((GalnoLin.Common.NorronorTreeView.TreeItemTag)tn.Tag).cyl_id.ToString();
							return ids;
						}
						ids = ids + "," + ((GalnoLin.Common.NorronorTreeView.TreeItemTag)tn.Tag).cyl_id.ToString();
						return ids;
					case GalnoLin.Common.NorronorTreeView.TreeItemTagType.Meta_id:
						if (string.IsNullOrEmpty(ids))
						{
							ids += ((GalnoLin.Common.NorronorTreeView.TreeItemTag)tn.Tag).meta_id.ToString();
							return ids;
						}
						ids = ids + "," + ((GalnoLin.Common.NorronorTreeView.TreeItemTag)tn.Tag).meta_id.ToString();
						return ids;
				}
				return ids;
			}
			foreach (TreeNode tn2 in tn.Nodes)
			{
				ids = this.GetTreeNodesIds(tn2, ids, tagType);
			}
			return ids;
		}

		/// <summary>
		/// The open tabs' collected flag is updated whenever the permission check passes, whatever
		/// the server answered.
		/// </summary>
		private void OnTreeSaveNode(NorronorTreeView sender)
		{
			NorronorTreeView norronorTreeView = sender as NorronorTreeView;
			TreeNode selectedNode = norronorTreeView.SelectedNode;
			if (norronorTreeView.IsValidTableOperator(selectedNode))
			{
				this.OnTreeSaveNode(selectedNode);
				this.SetUserControlByTreeNode(selectedNode, true);
			}
			else
			{
				MessageBox.Show("对不起！您没有查看该表的权限。\n如需帮助，请联系右上角的客服人员。 ");
			}
		}

		private void OnTreeSaveNode(TreeNode node)
		{
			List<string> list = new List<string>();
			// Fills list with the path texts from the root and returns the same node.
			node = GetTreeNodePath(node, ref list);
			if (this.CollectionToWeb(node, 1) != null)
			{
				this.AddCollectionTreeNodeChilds(node, list);
			}
		}

		/// <summary>
		/// Uncollects the selected collection node and clears the collected flag on each open tab
		/// whose table lies under it.
		/// </summary>
		private void OnDiscollectNode(NorronorTreeView sender)
		{
			NorronorTreeView norronorTreeView = sender as NorronorTreeView;
			TreeNode selectedNode = norronorTreeView.SelectedNode;
			if (selectedNode != null)
			{
				this.OnDiscollectNode(selectedNode);
				this.SetUserControlByTreeNode(selectedNode, false);
			}
		}

		/// <summary>
		/// 我的收藏中，取消选中，并且删除节点
		/// </summary>
		/// <param name="disCollectNode"></param>
		private void OnDiscollectNode(TreeNode disCollectNode)
		{
			// The server reply is not checked; the node is removed locally either way.
			this.CollectionToWeb(disCollectNode, 0);
			this.RemoveCollectionTreeNodeChilds(disCollectNode);
		}

		/// <summary>
		/// Matches open tables by meta_id against the ids under node. A node with no tables gives
		/// an empty string, which splits to one empty entry and matches nothing.
		/// </summary>
		private void SetUserControlByTreeNode(TreeNode node, bool isCollected)
		{
			string ids = string.Empty;
			ids = this.GetTreeNodesIds(node, ids, GalnoLin.Common.NorronorTreeView.TreeItemTagType.Meta_id);
			string[] array = ids.Split(new char[]
			{
				','
			});
			foreach (long current in this.openningData.Keys)
			{
				if (array.Contains(current.ToString()))
				{
					this.SetUserControlCollectedTreeState(this.openningData[current], isCollected);
				}
			}
		}

		/// <summary>
		/// Depends on the tab and its user control sharing one name, as UserControlAdding sets.
		/// </summary>
		private void SetUserControlCollectedTreeState(string tabName, bool isCollected)
		{
			DataSearchUserControl dataSearchUserControl = (DataSearchUserControl)this.norronorTabControlEx1.TabPages[tabName].Controls[tabName];
			dataSearchUserControl.IsCollectedTreeNode = isCollected;
		}

		/// <summary>
		/// 我的收藏中，取消选中
		/// </summary>
		/// <param name="disCollectNode"></param>
		private void OnDisCollectSingleNode(TreeNode disCollectNode)
		{
			List<TreeNode> nodeCollection = this.norronorTreeView_mycollection.SearchNodes((TreeNode node) => node.Tag != null && ((GalnoLin.Common.NorronorTreeView.TreeItemTag)node.Tag).meta_id == ((GalnoLin.Common.NorronorTreeView.TreeItemTag)disCollectNode.Tag).meta_id);
			if (nodeCollection.Count > 0)
			{
				this.OnDiscollectNode(nodeCollection[0]);
			}
		}

		/// <summary>
		/// Walks tnParent depth first, comparing each leaf's Tag, cast to long, with tag. Scanning
		/// stops at the first leaf in a collection.
		/// </summary>
		private void FindTreeNode(long tag, TreeNodeCollection tnParent, TreeNode result)
		{
			if (tnParent == null)
			{
				return;
			}
			foreach (TreeNode treeNode in tnParent)
			{
				if (result != null)
				{
					break;
				}
				if (treeNode.FirstNode == null)
				{
					if ((long)treeNode.Tag == tag)
					{
						result = treeNode;
					}
					return;
				}
				else
				{
					this.FindTreeNode(tag, treeNode.Nodes, result);
				}
			}
		}

		/// <summary>
		/// 获取树节点的路径键
		/// </summary>
		/// <param name="node">树上的节点</param>
		/// <returns>树上的节点</returns>
		protected TreeNode GetTreeNodePath(TreeNode node, ref List<string> items)
		{
			TreeNode result = null;
			if (node != null)
			{
				result = node;
				if (node.Parent != null)
				{
					this.GetTreeNodePath(node.Parent, ref items);
				}
				items.Add(node.Text);
			}
			return result;
		}

		private void panel_Paint(object sender, PaintEventArgs e)
		{
			// The 1-pixel inset keeps the border inside the panel's client area.
			Panel panel = (Panel)sender;
			Rectangle rect = new Rectangle(1, 1, panel.Width - 2, panel.Height - 2);
			ControlPaint.DrawBorder(e.Graphics, rect, Color.LightGray, ButtonBorderStyle.Solid);
		}

		/// <summary>
		/// Inserts a line break once the text since the last break measures 300 pixels or more in
		/// the form's font. The break goes after the character that reached the width, so each line
		/// ends at or just past 300 pixels.
		/// </summary>
		private string ToolTipTpyeSet(string s)
		{
			int num = 300;
			StringBuilder stringBuilder = new StringBuilder();
			using (Graphics graphics = base.CreateGraphics())
			{
				int num2 = 0;
				int num3 = 0;
				while (num2 < s.Length)
				{
					stringBuilder.Append(s[num2]);
					if (graphics.MeasureString(s.Substring(num3, num2 - num3 + 1), base.Font).Width >= (float)num)
					{
						stringBuilder.AppendLine();
						num3 = num2 + 1;
					}
					num2++;
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Reads the index before removing the tab so the tab that slides into its place can be
		/// selected. With three tabs, closing index 1 selects the old index 2, now at index 1;
		/// closing index 2 leaves two tabs and selects index 1. When none are left, the centred
		/// empty hint is shown instead.
		/// </summary>
		private void norronorTabControlEx1_TabPageClose(object sender, EventArgs e)
		{
			TabPage tabPage = (TabPage)sender;
			string text = tabPage.Text;
			// Lazy query over openningData; it runs at Count below, and the map entry is found by
			// the tab's text.
			IEnumerable<long> source = from d in this.openningData
									   where d.Value == tabPage.Text
									   select d.Key;
			int num = this.norronorTabControlEx1.TabPages.IndexOfKey(text);
			this.norronorTabControlEx1.TabPages.Remove(tabPage);
			if (source.Count<long>() > 0)
			{
				this.openningData.Remove(source.First<long>());
			}
			if (this.norronorTabControlEx1.TabPages.Count == 0)
			{
				this.label_EmptyData.Visible = true;
				this.label_EmptyData.BringToFront();
				this.label_EmptyData.Location = new Point((this.panel2.Width - this.label_EmptyData.Width) / 2, (this.panel2.Height - this.label_EmptyData.Height) / 2);
				return;
			}
			if (!this.isClosingManyTabs)
			{
				if (this.norronorTabControlEx1.TabPages.Count > num)
				{
					this.norronorTabControlEx1.SelectedIndex = num;
					return;
				}
				this.norronorTabControlEx1.SelectedIndex = this.norronorTabControlEx1.TabPages.Count - 1;
			}
		}

		private void norronorTabControlEx1_ControlAdded(object sender, ControlEventArgs e)
		{
			// Adding a tab page raises this, so the empty hint hides as soon as any table opens.
			this.label_EmptyData.Visible = false;
		}

		private void norronorTabControlEx1_SizeChanged(object sender, EventArgs e)
		{
			this.label_EmptyData.Location = new Point((this.panel2.Width - this.label_EmptyData.Width) / 2, (this.panel2.Height - this.label_EmptyData.Height) / 2);
		}

		private void norronorTabControlEx1_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				this.contextMenuStrip1.Show(this.norronorTabControlEx1, e.Location);
				this._norronorTabControlMouseLocation = e.Location;
			}
		}

		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			this.norronorTabControlEx1.TabPages.Clear();
			this.openningData.Clear();
			if (this.norronorTabControlEx1.TabPages.Count == 0)
			{
				this.label_EmptyData.Visible = true;
				this.label_EmptyData.BringToFront();
				this.label_EmptyData.Location = new Point((this.panel2.Width - this.label_EmptyData.Width) / 2, (this.panel2.Height - this.label_EmptyData.Height) / 2);
			}
		}

		/// <summary>
		/// Finds the tab under the right-click position and closes every other tab through the same
		/// close handler. Going from the last index down means each removal leaves the lower
		/// indices, and the kept tab's index, unchanged until they are reached.
		/// </summary>
		private void toolStripMenuItem2_Click(object sender, EventArgs e)
		{
			int num = -1;
			for (int i = 0; i < this.norronorTabControlEx1.TabPages.Count; i++)
			{
				if (this.norronorTabControlEx1.GetTabRect(i).Contains(this._norronorTabControlMouseLocation))
				{
					num = i;
					break;
				}
			}
			if (num >= 0)
			{
				this.isClosingManyTabs = true;
				for (int j = this.norronorTabControlEx1.TabPages.Count - 1; j >= 0; j--)
				{
					if (j != num)
					{
						this.norronorTabControlEx1_TabPageClose(this.norronorTabControlEx1.TabPages[j], e);
					}
				}
				this.isClosingManyTabs = false;
			}
		}

		private DataTable GetDataById(long id, int begin, int end)
		{
			// begin and end are not used; the request always passes 0 for both.
			return ClientDB.GetInstance().RequestTable(id, 0, 0);
		}

		private DataSearchUserControl InitializationUserControl(DataSearchUserControl userControl)
		{
			// The incoming parameter is replaced. Each control gets four handlers: collect and
			// uncollect go to this form's tree logic, while chart and analysis requests are passed
			// on through this form's events only if someone has subscribed.
			userControl = new DataSearchUserControl();
			userControl.onDisCollectNode += delegate (object sender_dis, GalnoLin.DataSearch.DataSearchUserControl.CollectTreeEventArgs e_dis)
			{
				this.OnDisCollectSingleNode(e_dis.CollectedTree);
			};
			userControl.onCollectNode += delegate (object sender_collect, GalnoLin.DataSearch.DataSearchUserControl.CollectTreeEventArgs e_collect)
			{
				this.OnTreeSaveNode(e_collect.CollectedTree);
			};
			userControl.onGenerateChartByControl += delegate (object sender_chart, CustomEventArgs<GalnoLin.DataSearch.DataSearchUserControl.SelectData> args)
			{
				if (this.onGenerateChart != null)
				{
					this.onGenerateChart(this, args);
				}
			};
			userControl.showAnalysisForm += delegate (string sender_show, EventArgs e_show)
			{
				if (this.showMakeAnalysisForm != null)
				{
					this.showMakeAnalysisForm(sender_show, new EventArgs());
				}
			};
			return userControl;
		}

		private void UserControlAdding(DataSearchUserControl userControl, TabPage tabPage, long id)
		{
			// Parent text, a hyphen and the node text become the tab title, tab name, control name
			// and map value at once. The selected node must therefore have a parent, and lookups
			// by name elsewhere depend on this string.
			tabPage.Text = (tabPage.Name = (userControl.Name = this.lastSelectedNode.Parent.Text + "-" + this.lastSelectedNode.Text));
            userControl.Dock = DockStyle.Fill;
			tabPage.Tag = userControl;
			tabPage.Controls.Add(userControl);
			this.openningData.Add(id, this.lastSelectedNode.Parent.Text + "-" + this.lastSelectedNode.Text);
			//解决界面加载tabpage的时候不停的闪动
			this.norronorTabControlEx1.SuspendLayout();
			this.norronorTabControlEx1.TabPages.Add(tabPage);
			this.norronorTabControlEx1.PerformLayout();
		}

		/// <summary>
		/// Maps tabControl1's index to its tree: 0 industry, 1 data type, 2 my collection. Any
		/// other index leaves lastSelectedNode as it was.
		/// </summary>
		private void GetSelectedNode()
		{
			if (this.tabControl1.SelectedIndex == 0)
			{
				this.lastSelectedNode = this.industry.SelectedNode;
				return;
			}
			if (this.tabControl1.SelectedIndex == 1)
			{
				this.lastSelectedNode = this.norronorTreeView_type.SelectedNode;
				return;
			}
			if (this.tabControl1.SelectedIndex == 2)
			{
				this.lastSelectedNode = this.norronorTreeView_mycollection.SelectedNode;
				return;
			}
		}

		private void norronorTabControlEx1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.norronorTabControlEx1.SelectedTab != null && this.norronorTabControlEx1.SelectedIndex >= 0)
			{
				// Tag holds the user control set in UserControlAdding; switching tabs reloads that
				// table.
				DataSearchUserControl dataSearchUserControl = (DataSearchUserControl)this.norronorTabControlEx1.SelectedTab.Tag;
				dataSearchUserControl.RefreshData();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: a 210-pixel left panel with the search box, the search button and the
		/// three tree tabs, and a right panel with the closable tab control and the centred
		/// empty-data hint. The right-click menu offers "close all" and "close others". It also
		/// wires Load, Shown and the tab control events used above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.norronorTreeView_type = new GalnoLin.Common.NorronorTreeView();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.norronorTreeView_mycollection = new GalnoLin.Common.NorronorTreeView();
			this.searchTextBox2 = new System.Windows.Forms.TextBox();
			this.searchButton = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.keywordpanel = new System.Windows.Forms.Panel();
			this.时间 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.label_EmptyData = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.norronorTabControlEx1 = new GalnoLin.Controls.NorronorTabControlEx();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.keywordpanel.SuspendLayout();
			this.panel2.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Font = new System.Drawing.Font("宋体", 10F);
			this.tabControl1.ItemSize = new System.Drawing.Size(68, 30);
			this.tabControl1.Location = new System.Drawing.Point(1, 40);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(210, 504);
			this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tabControl1.TabIndex = 1;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.Transparent;
			this.tabPage1.Location = new System.Drawing.Point(4, 34);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(202, 466);
			this.tabPage1.TabIndex = 1;
			this.tabPage1.Text = "产业链";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.norronorTreeView_type);
			this.tabPage2.Location = new System.Drawing.Point(4, 34);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(202, 466);
			this.tabPage2.TabIndex = 2;
			this.tabPage2.Text = "数据类型";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// norronorTreeView_type
			// 
			this.norronorTreeView_type.BackColor = System.Drawing.SystemColors.Window;
			this.norronorTreeView_type.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.norronorTreeView_type.Dock = System.Windows.Forms.DockStyle.Fill;
			this.norronorTreeView_type.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
			this.norronorTreeView_type.FullRowSelect = true;
			this.norronorTreeView_type.HotTracking = true;
			this.norronorTreeView_type.ImageIndex = 0;
			this.norronorTreeView_type.ITEMCHANGED = null;
			this.norronorTreeView_type.Location = new System.Drawing.Point(0, 0);
			this.norronorTreeView_type.Name = "norronorTreeView_type";
			this.norronorTreeView_type.SelectedImageIndex = 0;
			this.norronorTreeView_type.Size = new System.Drawing.Size(202, 466);
			this.norronorTreeView_type.TabIndex = 0;
			this.norronorTreeView_type.Text = "TreeForm";
			// 
			// tabPage3
			// 
			this.tabPage3.Controls.Add(this.norronorTreeView_mycollection);
			this.tabPage3.ForeColor = System.Drawing.Color.FromArgb(133, 166, 211);
			this.tabPage3.Location = new System.Drawing.Point(4, 34);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(202, 466);
			this.tabPage3.TabIndex = 3;
			this.tabPage3.Text = "我的收藏";
			this.tabPage3.UseVisualStyleBackColor = true;
			// 
			// norronorTreeView_mycollection
			// 
			this.norronorTreeView_mycollection.BackColor = System.Drawing.Color.White;
			this.norronorTreeView_mycollection.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.norronorTreeView_mycollection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.norronorTreeView_mycollection.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
			this.norronorTreeView_mycollection.FullRowSelect = true;
			this.norronorTreeView_mycollection.HotTracking = true;
			this.norronorTreeView_mycollection.ImageIndex = 0;
			this.norronorTreeView_mycollection.ITEMCHANGED = null;
			this.norronorTreeView_mycollection.Location = new System.Drawing.Point(0, 0);
			this.norronorTreeView_mycollection.Name = "norronorTreeView_mycollection";
			this.norronorTreeView_mycollection.SelectedImageIndex = 0;
			this.norronorTreeView_mycollection.Size = new System.Drawing.Size(202, 466);
			this.norronorTreeView_mycollection.TabIndex = 0;
			// 
			// searchTextBox2
			// 
			this.searchTextBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.searchTextBox2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.searchTextBox2.Location = new System.Drawing.Point(3, 6);
			this.searchTextBox2.Name = "searchTextBox2";
			this.searchTextBox2.Size = new System.Drawing.Size(135, 14);
			this.searchTextBox2.TabIndex = 15;
			this.searchTextBox2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.searchTextBox2_KeyDown);
			// 
			// searchButton
			// 
			this.searchButton.BackColor = System.Drawing.Color.FromArgb(122, 157, 206);
			this.searchButton.FlatAppearance.BorderSize = 0;
			this.searchButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.searchButton.Font = new System.Drawing.Font("宋体", 9F);
			this.searchButton.ForeColor = System.Drawing.Color.White;
			this.searchButton.Location = new System.Drawing.Point(150, 9);
			this.searchButton.Name = "searchButton";
			this.searchButton.Size = new System.Drawing.Size(50, 25);
			this.searchButton.TabIndex = 16;
			this.searchButton.Text = "搜索";
			this.searchButton.UseVisualStyleBackColor = true;
			this.searchButton.Click += new System.EventHandler(this.searchButton_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.panel1.Controls.Add(this.keywordpanel);
			this.panel1.Controls.Add(this.searchButton);
			this.panel1.Controls.Add(this.tabControl1);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(210, 545);
			this.panel1.TabIndex = 29;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_Paint);
			// 
			// keywordpanel
			// 
			this.keywordpanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.keywordpanel.Controls.Add(this.searchTextBox2);
			this.keywordpanel.Location = new System.Drawing.Point(9, 9);
			this.keywordpanel.Name = "keywordpanel";
			this.keywordpanel.Size = new System.Drawing.Size(142, 25);
			this.keywordpanel.TabIndex = 32;
			// 
			// 时间
			// 
			this.时间.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
			this.时间.DataPropertyName = "时间";
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
			dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			dataGridViewCellStyle1.NullValue = "-";
			dataGridViewCellStyle1.Padding = new System.Windows.Forms.Padding(5, 2, 5, 2);
			this.时间.DefaultCellStyle = dataGridViewCellStyle1;
			this.时间.Frozen = true;
			this.时间.HeaderText = "时间";
			this.时间.Name = "时间";
			this.时间.ReadOnly = true;
			this.时间.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			// 
			// label_EmptyData
			// 
			this.label_EmptyData.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.label_EmptyData.AutoSize = true;
			this.label_EmptyData.BackColor = System.Drawing.Color.FromArgb(248, 248, 248);
			this.label_EmptyData.Font = new System.Drawing.Font("宋体", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.label_EmptyData.ForeColor = System.Drawing.Color.FromArgb(102, 102, 102);
			this.label_EmptyData.Location = new System.Drawing.Point(147, 111);
			this.label_EmptyData.Name = "label_EmptyData";
			this.label_EmptyData.Size = new System.Drawing.Size(296, 22);
			this.label_EmptyData.TabIndex = 31;
			this.label_EmptyData.Text = "请点击左侧列表，打开一张表";
			// 
			// panel2
			// 
			this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.panel2.Controls.Add(this.label_EmptyData);
			this.panel2.Controls.Add(this.norronorTabControlEx1);
			this.panel2.Location = new System.Drawing.Point(210, 0);
			this.panel2.Margin = new System.Windows.Forms.Padding(0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(798, 545);
			this.panel2.TabIndex = 32;
			// 
			// norronorTabControlEx1
			// 
			this.norronorTabControlEx1.ArrowColor = System.Drawing.Color.Black;
			this.norronorTabControlEx1.BackColor = System.Drawing.Color.FromArgb(248, 248, 248);
			this.norronorTabControlEx1.BaseColor = System.Drawing.Color.Transparent;
			this.norronorTabControlEx1.BorderColor = System.Drawing.Color.LightGray;
			this.norronorTabControlEx1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.norronorTabControlEx1.ItemSize = new System.Drawing.Size(0, 32);
			this.norronorTabControlEx1.Location = new System.Drawing.Point(0, 0);
			this.norronorTabControlEx1.Margin = new System.Windows.Forms.Padding(0);
			this.norronorTabControlEx1.Name = "norronorTabControlEx1";
			this.norronorTabControlEx1.Padding = new System.Drawing.Point(0, 0);
			this.norronorTabControlEx1.SelectedIndex = 0;
			this.norronorTabControlEx1.Size = new System.Drawing.Size(798, 545);
			this.norronorTabControlEx1.TabIndex = 30;
			this.norronorTabControlEx1.TabPageClose += new System.EventHandler(this.norronorTabControlEx1_TabPageClose);
			this.norronorTabControlEx1.SelectedIndexChanged += new System.EventHandler(this.norronorTabControlEx1_SelectedIndexChanged);
			this.norronorTabControlEx1.SizeChanged += new System.EventHandler(this.norronorTabControlEx1_SizeChanged);
			this.norronorTabControlEx1.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.norronorTabControlEx1_ControlAdded);
			this.norronorTabControlEx1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.norronorTabControlEx1_MouseDown);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem1,
			this.toolStripMenuItem2});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(149, 48);
			this.contextMenuStrip1.Text = "关闭所有";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(148, 22);
			this.toolStripMenuItem1.Text = "关闭全部";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(148, 22);
			this.toolStripMenuItem2.Text = "关闭其它标签";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
			// 
			// DataSearch_Form
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(1008, 553);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DataSearch_Form";
			this.ShowIcon = false;
			this.Text = "DataSearch_Form";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DataSearch_Form_FormClosed);
			this.Load += new System.EventHandler(this.DataSearch_Form_Load);
			this.Shown += new System.EventHandler(this.DataSearch_Form_Shown);
			this.tabControl1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.keywordpanel.ResumeLayout(false);
			this.keywordpanel.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
