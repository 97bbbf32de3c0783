/*
 * Builds a category tree from a text file in the tmp folder under the application base directory.
 * Each line is one path whose levels are split on "->". The last level is a leaf whose name may be
 * followed by bracketed numeric tags. Subclasses choose the file and the node types, and Get
 * reloads the file on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Norronor.Core.UI.TreeView;
using System.Text.RegularExpressions;

namespace Norronor.Core.Repository.FileRepository
{
    abstract class TreeRepository
    {
        private static readonly string _directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tmp");
        private string[][] m_data;

        protected abstract CategoryTreeNode CreateNode(CategoryTreeNode CurruntContainer, string name);
        protected abstract CategoryTreeNode CreateRootNode();
        protected abstract string FileName
        {
            get;
        }

        protected string FilePath
        {
            get
            {
                return Path.Combine(_directory, FileName);
            }
        }
        /// <summary>
        /// A blank level reuses the last child at that depth. So the line "A-&gt;B-&gt;X" followed
        /// by "-&gt;-&gt;Y" puts leaves X and Y under the same B. The first line therefore needs
        /// every level filled, or Children.Last() has nothing to return. temp goes back to root at
        /// the end of each line.
        /// </summary>
        public CategoryTreeNode Get()
        {
            load();
            CategoryTreeNode root = CreateRootNode();
            CategoryTreeNode temp = root;
            string cousinName = string.Empty;
            for (int i = 0; i < m_data.Length; i++)
            {
                for (int j = 0; j < m_data[i].Length; j++)
                {
                    if (!string.IsNullOrWhiteSpace(m_data[i][j]))
                    {
                        CategoryTreeNode nextNode = null;
                        if (j < m_data[i].Length - 1)
                        {
                            nextNode = CreateNode(temp, m_data[i][j]);
                        }
                        else//Create a leaf
                        {
                            nextNode = createLeaf(m_data[i][j], ref cousinName, temp);
                        }
                        temp.Add(nextNode);
                    }
                    temp = temp.Children.Last();
                }
                temp = root;
            }
            return root;
        }
        private void load()
        {
            List<string[]> tempData = new List<string[]>();
            using (StreamReader reader = new StreamReader(FilePath))
            {
                string line = reader.ReadLine();
                while (line != null)
                {
                    tempData.Add(Regex.Split(line, "->", RegexOptions.IgnoreCase));
                    line = reader.ReadLine();
                }
            }
            m_data = tempData.ToArray();
        }
        /// <summary>
        /// The leaf name is the text before the first '['. An empty name reuses the previous leaf's
        /// name, carried in cousinName across lines. Each [..] tag gives a key from its first
        /// capitalized word and a value from its first digit run. For example, "Sales[ID12][QA1]"
        /// yields ID=12 and QA=1, and tags whose digits do not parse as a long are dropped.
        /// </summary>
        private CategoryTreeNode createLeaf(string source, ref string cousinName, CategoryTreeNode CurruntContainer)
        {
            var tagsMatch = Regex.Match(source, "\\[.*");
            string nodeName = source.Substring(0, source.Length - tagsMatch.Length);
            if (string.IsNullOrWhiteSpace(nodeName))
                nodeName = cousinName;
            else
                cousinName = nodeName;
            CategoryTreeNode leaf = CreateNode(CurruntContainer, nodeName);
            for (var match = Regex.Match(tagsMatch.Value, "\\[(.*?)]"); match.Success; match = match.NextMatch())
            {
                var key = Regex.Match(match.Groups[0].Value, "[A-Z][^\\W\\d]*");
                var val = Regex.Match(match.Groups[0].Value, "[0-9]\\d*");
                long value;
                if (long.TryParse(val.Value, out value))
                {
                    leaf.Tags.Add(key.Value, value);
                }
            }
            return leaf;
        }
    }
}
