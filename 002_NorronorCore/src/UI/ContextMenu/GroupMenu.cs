/*
 * Menu entry that groups a calculation by a period and is always enabled. For a name N under a
 * parent calculation C, the suffix is " ( NC )", and data picking is allowed.
 */
using Norronor.Core.Query;
using Norronor.Core.Query.Group;

namespace Norronor.Core.UI.ContextMenu
{
	public class GroupMenu : MenuBase
	{
		private GroupType _type;
		public GroupType GroupType { get { return _type; } }
		public override bool IsEnabled 
		{
			get
			{
				return true;
			}
		}
		public GroupMenu(MenuBase parent, GroupType type, string name) : base(parent, false, name)
		{
			this._type = type;
		}

		public override string GetTableNameSuffix()
		{
			return " ( " + Name + Parent.Name + " )";
		}

		public override bool IsDataPickEnabled()
		{
			return true;
		}
	}
}
