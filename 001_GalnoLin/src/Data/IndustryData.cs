/*
 * Builds a WinForms tree from a DataTable in which each row names a path of industry,
 * sub-industry, variable and table. SetTreeNodes walks the rows in order and hands each one to
 * CreateTreeNodeByDataRow. That method recurses one column per level, reusing a node that a lookup
 * delegate finds and creating one otherwise. Leaves get a TreeItemTag parsed from the row.
 * Top-level nodes whose text contains "县域数据", except two named ones, are gathered under one
 * "全国县域数据" node, which is added after all the others.
 */
using System;
using System.Linq;

using System.Data;
using System.Windows.Forms;
using GalnoLin.entity;
using static GalnoLin.Common.NorronorTreeView;

namespace GalnoLin.Data
{
    public class IndustryData
    {
        /// <summary>
        /// 存放数据及documents！
        /// </summary>
        public DataTable Source
        {
            get;
            set;
        }

        public TreeItemTag FindByCylID(long id)
        {
            TreeItemTag target = new TreeItemTag();



            return target;
        }

        /// <summary>
        /// Appends to any nodes the tree already holds, and does nothing when either the tree or
        /// Source is null.
        /// </summary>
        public void InitializeTreeView(TreeView tree)
        {
            if (tree != null && this.Source != null)
            {
                IndustryData.SetTreeNodes(this.Source, tree);
            }
        }

        public TreeItemTag GetTreeItemTagByTableFullName(String[] tablename)
        {
            TreeItemTag tag = null;

            return tag;
        }

        public delegate TreeNode LocationForChildFunc(string name);
        public static void SetTreeNodes(DataTable data, TreeView tree)
        {
            if(data != null && tree != null)
            {
                // The column order sets the depth of each path, and every named column must exist
                // in the table.
                String[] headers = new string[] 
                { 
                    "industryName",
                    "subIndustryName",
                    "VarName",
                    "tableName",
                };
                TreeNode newNode = null;
                TreeNode qgnjNode = new TreeNode("全国县域数据");
                String lastName = String.Empty;
                String printType = String.Empty;
                long nodeId = 0;
                // Runs inside CreateTreeNodeByDataRow before newNode is reassigned, so it still
                // sees the previous row's top node. A row merges into that node only when its
                // first column equals lastName, so rows with the same top name that are not
                // adjacent produce separate top-level nodes.
                LocationForChildFunc findByName = delegate(string name)
                {
                    TreeNode node = null;
                    if ( string.Equals(name,lastName))
                    {
                        node = newNode;
                    }
                    return node;
                }; 
                foreach (DataRow row in data.Rows)
                {
                    // An ArgumentNullException skips only this row. newNode and lastName keep the
                    // previous row's values, so the next row can still merge into that node.
                    try
                    {
                        newNode = IndustryData.CreateTreeNodeByDataRow(findByName, row, headers);
                         
                        if (newNode != null)
                        {
                            printType = newNode.Text;
                            if (printType.Contains("县域数据") && !string.Equals(printType,"相城区县域数据") && !string.Equals(printType,"商水县域数据"))
                            {
                                // Equal text means the top node was reused and is already
                                // attached, so it gets no new id and is not added twice; rows with
                                // top names A, A, B give ids 0 and 1.
                                if (!string.Equals(lastName, newNode.Text))
                                {
                                    newNode.Tag = nodeId++;
                                    // This static list grows on every call, so building the tree
                                    // again adds the names a second time.
                                    RemoteUser.countyNameList.Add(newNode.Text);
                                    qgnjNode.Nodes.Add(newNode);
                                }
                            }
                            else
                            {
                                if (!string.Equals(lastName, newNode.Text))
                                {
                                    newNode.Tag = nodeId++;
                                    tree.Nodes.Add(newNode);
                                }
                            }
                            lastName = newNode.Text;
                        }
                    }
                    catch (ArgumentNullException)
                    {

                    }
                }
                if (qgnjNode.Nodes.Count > 0)
                {
                    tree.Nodes.Add(qgnjNode);
                }

            }
        }

        /// <summary>
        /// Looks up this level's name with func, builds the rest of the path first using a lookup
        /// over the found node's children, then attaches the result. When index passes the last
        /// header the call returns null, which marks its caller as the leaf. Example: after (A, B,
        /// C, t1), the row (A, B, D, t2) reuses A and B and adds a new D → t2 branch under B.
        /// </summary>
        public static TreeNode CreateTreeNodeByDataRow(LocationForChildFunc func,DataRow row, String[] headers, int index = 0)
        {
            TreeNode target = null;
            String wordsKey;
            TreeNode child;

            if (row != null && headers != null && index < headers.Count())
            {
                wordsKey = row[headers[index]].ToString();
                TreeNode baseNode = func(wordsKey);
                child = IndustryData.CreateTreeNodeByDataRow(delegate(String name)
                {
                    TreeNode node = null;
                    // With no existing parent nothing deeper can be reused, so the whole rest of
                    // the path is built new.
                    if (baseNode != null)
                    {
                        node = IndustryData.FindByNodeName(baseNode.Nodes, name);
                    }
                    return node;
                }, row, headers, ++index);

                if (baseNode == null)
                {
                    target = new TreeNode(wordsKey);
                }
                else
                {
                    target = baseNode;
                }
                // A reused leaf, meaning a row repeating all four names, has its tag replaced by
                // this row's tag.
                if (child == null)
                {
                    // CYL_ID
                    target.Tag = IndustryData.GetTreeTagByRow(row);
                }
                else if (!target.Nodes.Contains(child))
                {
                    // Contains compares references, so a child that was found and reused is not
                    // added a second time.
                    target.Nodes.Add(child);
                }
            }
            return target;
        }

        /// <summary>
        /// Scans the nodes in order and returns the first whose text matches exactly,
        /// case-sensitively. A null collection or an empty name returns null, so below the top
        /// level a row with an empty cell never merges.
        /// </summary>
        public static TreeNode FindByNodeName(TreeNodeCollection target,String name)
        {
            TreeNode node = null;
            if(target != null && !string.IsNullOrEmpty(name))
            {
                foreach(TreeNode item in target)
                {
                    if(string.Equals(item.Text,name))
                    {
                        node = item;
                        break;
                    }
                }
            }
            return node;
        }

        public static TreeNodeCollection MergeTreeNodes(TreeNodeCollection src, TreeNodeCollection dst)
        {
            TreeNodeCollection nodes = src;
            if (src != null)
            { 
                
            }

            return nodes;
        }

        /// <summary>
        /// Parses CYL_ID, ID and QA with long.Parse, which throws FormatException on an empty or
        /// non-numeric value; a null row throws ArgumentNullException.
        /// </summary>
        public static TreeItemTag GetTreeTagByRow(DataRow row)
        {
            TreeItemTag tag = null;
            if (row != null)
            {
                tag = new TreeItemTag();
                tag.cyl_id = long.Parse(row["CYL_ID"].ToString());
                tag.meta_id = long.Parse(row["ID"].ToString());
                tag.qa_id = long.Parse(row["QA"].ToString());
            }
            else
            {
                throw new ArgumentNullException();
            }
            return tag;
        }


    }
}
