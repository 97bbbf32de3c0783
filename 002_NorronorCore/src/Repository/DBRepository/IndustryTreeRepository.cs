/*
 * Builds the industry category tree from SQLite. One query joins the menu table with the industry,
 * sub-industry, variety and table-meta names, and _convert turns the sorted rows into nested
 * nodes. Each row is a path of four names ending in a leaf that carries the row's ids. Get and
 * GetDataTable both rerun the query and replace m_data.
 */
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Norronor.Core.UI.TreeView;

namespace Norronor.Core.Repository.DBRepository
{
    class IndustryTreeRepository
    {
        /// <summary>
        /// _convert depends on this column order: four names first, then CYL_ID, ID and QA last.
        /// The ORDER BY keeps rows that share a path prefix next to each other.
        /// </summary>
        private const string select = @"SELECT b.name as industryName,
                                        --a.industryId,
                                        c.name as subIndustryName,
                                        --a.industryDetailId,
                                        --a.industryDetailSort,
                                        d.name as VarName,
                                        --a.varId,
                                        --a.varSort,
                                        e.cnName as tableName,
                                        --a.tableMetaId,
                                        --a.tableSort,
                                        a.id as CYL_ID,
                                        e.id as ID,
                                        e.quality as QA
                                        from cft_table_menu_cyl_new as a
                                        LEFT JOIN cft_table_industry as b on a.industryId = b.id
                                        LEFT JOIN cft_table_industry_detail_new as c on a.industryDetailId = c.id
                                        LEFT JOIN cx_variety_new as d on a.varId = d.id
                                        LEFT JOIN cfg_table_meta_new as e on a.tableMetaId = e.id
                                        ORDER BY b.id ASC, a.industryDetailSort ASC, a.varSort ASC, a.tableSort ASC";
        private DataTable m_data;
        internal CategoryTreeNode Get()
        {
            Load();
            return _convert();
        }
        internal DataTable GetDataTable()
        {
            Load();
            return this.m_data;
        }
        private void Load()
        {
            DataTable ret = new DataTable();
            using (SQLiteConnection connect = new SQLiteConnection(DBRepositoryBase.connectionString))
            {
                connect.Open();
                using (SQLiteCommand command = connect.CreateCommand())
                {
                    command.CommandText = select;
                    using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                    {
                        adapter.Fill(ret);
                    }
                }
            }
            m_data = ret;
        }
        private CategoryTreeNode CreateNode(CategoryTreeNode CurruntContainer, string name)
        {
            return new OriginCategoryTreeNode(CurruntContainer, name);
        }
        private CategoryTreeNode CreateRootNode()
        {
            return new OriginCategoryTreeNode();
        }
        /// <summary>
        /// With seven columns, j runs from 0 to 3. Levels 0 to 2 become category nodes, and level 3
        /// becomes a leaf built from the name plus the next three columns. A node is reused only
        /// when it matches the last child, so rows (A,B,C,T1) and (A,B,C,T2) share A, B and C and
        /// add two leaves. A repeated leaf name under the same parent adds no new leaf. The string
        /// casts need a non-null name in every row.
        /// </summary>
        private CategoryTreeNode _convert()
        {
            CategoryTreeNode root = this.CreateRootNode();
            CategoryTreeNode temp = root;
            for (int i = 0; i < m_data.Rows.Count; i++)
            {
                for (int j = 0; j < m_data.Columns.Count - 3; j++)
                {
                    if (!temp.Children.Any() || (string)m_data.Rows[i][j] != temp.Children.Last().Name)
                    {
                        CategoryTreeNode nextNode = null;
                        if (j < m_data.Columns.Count - 4)
                            nextNode = this.CreateNode(temp, (string)m_data.Rows[i][j]);
                        else
                            nextNode = createLeaf((string)m_data.Rows[i][j], (long)m_data.Rows[i][j + 1], (long)m_data.Rows[i][j + 2], (long)m_data.Rows[i][j + 3], temp);
                        temp.Add(nextNode);
                    }
                    // temp moves down one level into the new or matching child, and is reset to
                    // root for each row.
                    temp = temp.Children.Last();
                }
                temp = root;
            }
            return root;
        }
        /// <summary>
        /// The ids arrive as long because SQLite integers load as Int64. The QA tag is added only
        /// when QA equals 1.
        /// </summary>
        private CategoryTreeNode createLeaf(string name, long cyl_id, long metaid, long qa, CategoryTreeNode CurruntContainer)
        {
            CategoryTreeNode leaf = CreateNode(CurruntContainer, name);
            leaf.Tags.Add("CYL_ID", cyl_id);
            leaf.Tags.Add("ID", metaid);
            if (qa == 1)
                leaf.Tags.Add("QA", qa);
            return leaf;
        }
    }
}
