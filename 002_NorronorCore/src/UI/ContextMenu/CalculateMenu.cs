/*
 * Menu entry for one calculation type. It is enabled only when it is not a leaf. Asking it for a
 * table-name suffix or for its data-pick status throws NotSupportedException, so callers must ask
 * its GroupMenu children instead.
 */
using System;
using Norronor.Core.Query.Calculate;


namespace Norronor.Core.UI.ContextMenu
{
    public class CalculateMenu : MenuBase
    {
        private CalculateType _type;
        public CalculateType CalculateType { get { return _type; } }
        public override bool IsEnabled
        {
            get
            {
                return !IsLeaf;
            }
        }
        public CalculateMenu(MenuBase parent, CalculateType type, string name) :base (parent, false, name)
        {
            this._type = type;
        }

        public override string GetTableNameSuffix()
        {
            throw new NotSupportedException();
        }

        public override bool IsDataPickEnabled()
        {
            throw new NotSupportedException();
        }
	}
}
