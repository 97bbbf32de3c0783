/*
 * Base for pickers that stores only an OnCompleteAction callback; subclasses such as TableIDSelect
 * read the protected field directly and invoke it when a pick completes.
 */
using System.Windows.Forms;

namespace GalnoLin.Analysis.LogicAction
{
    public class Picker : IPicker
    {
        protected OnCompleteAction complete_Action = null;
        

        public OnCompleteAction CompleteAction
        {
            get
            {
                return this.complete_Action;
            }
            set
            {
                this.complete_Action = value;
            }
        }
    }
}
