using System;
using System.IO;
using System.Linq;
using Norronor.Core.Configration;
using Norronor.Core.Service;
using Norronor.Core.UI.TreeView;
using Xunit;

namespace Tests
{
    public class TreeTests
    {
        [Fact]
        public void FileTreesTakeTagsAndRepeatTheSiblingForBlankParts()
        {
            var tmp = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tmp");
            Directory.CreateDirectory(tmp);
            File.WriteAllLines(Path.Combine(tmp, "tree_test.txt"), new[]
            {
                "种植业->粮食->玉米->玉米产量[ID=11][QA=1]",
                "->->->[ID=12]",
                "->油料->大豆->大豆价格[ID=13]",
            });
            File.WriteAllLines(Path.Combine(tmp, "typetree_test.txt"), new[] { "月度数据->玉米产量[ID=11]" });
            TreeFileConfig.Default["TreeName"] = "tree_test.txt";
            TreeFileConfig.Default["TypeTreeName"] = "typetree_test.txt";

            var service = new LocalDataService();
            service.InitializeTree();
            var industry = (OriginCategoryTreeNode)service.GetIndustryTree();
            var crops = industry.Children.Single();
            Assert.Equal(new[] { "粮食", "油料" }, crops.Children.Select(x => x.Name));
            var corn = crops.Children.First().Children.Single().Children.ToList();
            Assert.Equal(new[] { "玉米产量", "玉米产量" }, corn.Select(x => x.Name));
            Assert.Equal(1L, corn[0].Tags["QA"]);
            Assert.Equal(12L, corn[1].Tags["ID"]);
            Assert.Equal("种植业-油料-大豆", industry.RetrieveLeafNode(13).getPath(3));

            industry.PermissionCode = "1";
            industry.VisibleCode = "1";
            var type = (ForkCategoryTreeNode)service.GetTypeTree();
            type.OriginCategoryTree = industry;
            Assert.True(type.Children.Single().HasPermission);
            Assert.Same(corn[0], ((ForkCategoryTreeNode)type.Leaves.Single()).EquivalentOriginNode);
        }
    }
}
