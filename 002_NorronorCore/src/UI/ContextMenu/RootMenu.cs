/*
 * Top node of a context menu, created with the root flag. It has no table-name suffix and allows
 * data picking.
 */
namespace Norronor.Core.UI.ContextMenu {
	class RootMenu : MenuBase {
		public RootMenu() : base(null, true, "RootMenu") { }

		public override string GetTableNameSuffix()
		{
			return string.Empty;
		}

		public override bool IsDataPickEnabled()
		{
		    return true;
		}
	}
}
