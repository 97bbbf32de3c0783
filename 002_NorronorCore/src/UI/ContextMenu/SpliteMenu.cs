/*
 * Fixed "数据拆分" menu entry that is always enabled. Its suffix wraps its name in " ( … )", and it
 * disallows data picking.
 */
namespace Norronor.Core.UI.ContextMenu
{
    public class SpliteMenu: MenuBase
    {
        public override bool IsEnabled
        {
            get
            {
                return true;
            }
        }

        public SpliteMenu(MenuBase parent) : base(parent, false, "数据拆分") { }

        public override string GetTableNameSuffix()
        {
            return " ( " + Name+ " )";
        }

        public override bool IsDataPickEnabled()
        {
            return false;
        }
    }
}
