/*
 * Builds a two-table custom formula from two tree table pickers and a caller-supplied operation,
 * and describes that formula for display. GetFormulaResult is the central step. When both pickers
 * name a table and a column, and the two tables report the same update time, it returns a
 * CustomFormula and caches both tables' RemoteTableInfo. Text, GetText, GetUnit and GetSource read
 * that cache, so they show table details only after a successful GetFormulaResult; before that
 * they fall back to the bare name or a single space. A name change in either picker is raised
 * again as this control's NameChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GalnoLin.Ayalyse;
using System.Threading;
using GalnoLin.Analysis.Formula;
using GalnoLin.IO;

namespace GalnoLin.Analysis.ComputOperate
{
    public partial class CustomTableControl : UserControl, IChartLineResultView
    {
        /// <summary>
        /// Backing delegate for NameChanged; null while nobody is subscribed.
        /// </summary>
        private EventHandler nameChanged=null;
        public event EventHandler NameChanged
        {
            add
            {
                // Lock-free add: combine onto a snapshot and publish it with CompareExchange. If
                // another thread changed the field in the meantime, the returned value differs
                // from the snapshot and the loop retries on the newer list.
                EventHandler comparand;
                EventHandler handler = this.nameChanged;
                do
                {
                    comparand = handler;
                    EventHandler updated = (EventHandler)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this.nameChanged, updated, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                // Same compare-and-swap retry as add, using Delegate.Remove; removing a handler
                // that was never added leaves the list unchanged.
                EventHandler comparand;
                EventHandler handler = this.nameChanged;
                do
                {
                    comparand = handler;
                    EventHandler updated = (EventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<EventHandler>(ref this.nameChanged, updated, comparand);
                }
                while (handler != comparand);
            }
        }

        public CustomTableControl()
        {
            InitializeComponent();
            // Both pickers share one handler, so a rename in either raises NameChanged once, with
            // this control rather than the picker as sender.
            treeTablePicker1.NameChanged += new EventHandler(this.treeTablePicker_NameChanged);
            treeTablePicker2.NameChanged += new EventHandler(this.treeTablePicker_NameChanged);
        }
        private void treeTablePicker_NameChanged(object sender, EventArgs e)
        {
            // Skips raising when no handler is subscribed.
            if (this.nameChanged != null)
            {
                this.nameChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Stored into each CustomFormula and used by Text to pick the operator sign; outside code
        /// can only write it, through DataOP.
        /// </summary>
        protected Formula.Formula.TableOP op;
        public Formula.Formula.TableOP DataOP
        {
            set { op = value; }
        }

        /// <summary>
        /// Cached by GetFormulaResult; both must be non-null before Text, GetUnit and GetSource
        /// include table details. A later call that fails its checks keeps the earlier values.
        /// </summary>
        protected RemoteTableInfo table_info_A, table_info_B;

        public string GetName()
        {
            return this.Name;
        }
        public string Text
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder(this.Name);
                
                if (table_info_A != null && table_info_B != null)
                {
                    sb.Append("(");
                    sb.Append(treeTablePicker1.Text);

                    // op is compared against new instances built from Add_OP, Dec_OP and Div_OP.
                    // With Add_OP and picker texts A and B the result is Name(A + B); any other op
                    // joins the two texts with no operator.
                    if (op == new Formula.Formula.TableOP(Analysis.Formula.Formula.Add_OP))
                        sb.Append(" + ");
                    else if (op == new Formula.Formula.TableOP(Analysis.Formula.Formula.Dec_OP))
                        sb.Append(" - ");
                    else if (op == new Formula.Formula.TableOP(Analysis.Formula.Formula.Div_OP))
                        sb.Append(" / ");
                    sb.Append(treeTablePicker2.Text);
                    sb.Append(")");
                }

                return sb.ToString();
            }
        }

        public void Show(bool bShown)
        {
            if (bShown == true)
                this.Visible = true;
            else
                this.Visible = false;

        }

        public UserControl GetControlObject()
        {
            return this;
        }

        /// <summary>
        /// Returns null unless both tables and both columns are chosen and GetTableTimeUpdate
        /// reports the same value for both tables; callers must handle the null.
        /// </summary>
        public BaseFormula GetFormulaResult()
        {
            CustomFormula cf = null;

            if ((treeTablePicker1.TableID != 0) && (treeTablePicker2.TableID != 0)
                && (!string.IsNullOrEmpty(treeTablePicker1.ColumnName)) && (!string.IsNullOrEmpty(treeTablePicker2.ColumnName))
                && Formula.Formula.GetTableTimeUpdate(treeTablePicker1.TableID) == Formula.Formula.GetTableTimeUpdate(treeTablePicker2.TableID)
                )
            {
                cf = new CustomFormula();

                cf.Table = new Formula.Formula.TableItem()
                    {
                        id = treeTablePicker1.TableID,
                        col_name = treeTablePicker1.ColumnName,
                    };
                cf.SecondTable = new Formula.Formula.TableItem()
                    {
                        id = treeTablePicker2.TableID,
                        col_name = treeTablePicker2.ColumnName
                    };
                cf.TableOperate = this.op;
                
                // This caching is what lets the text, unit and source methods describe the two
                // tables.
                table_info_A = RemoteTableInfo.GetFromID(cf.Table.id);
                table_info_B = RemoteTableInfo.GetFromID(cf.SecondTable.id);
            }


            return cf;
        }


        public string GetText()
        {
            return Text;
        }

        public string GetUnit()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // With both tables cached, the result is the two units joined by a full-width comma,
            // such as kg，t; otherwise it is a single space rather than an empty string.
            if (table_info_A != null && table_info_B != null)
            {
                sb.Append(table_info_A.TableInfo.Unit);
                sb.Append("，");
                sb.Append(table_info_B.TableInfo.Unit);
            }
            else
                sb.Append(" ");

            return sb.ToString();
        }

        public string GetSource()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (table_info_A != null && table_info_B != null)
            {
                sb.Append( table_info_A.TableInfo.Source);

                // The second source is added only when it differs, so sources X and X give X,
                // while X and Y give X，Y.
                if (table_info_A.TableInfo.Source != table_info_B.TableInfo.Source)
                {
                    sb.Append("，");
                    sb.Append(table_info_B.TableInfo.Source);
                }
            }
            else
                sb.Append(" ");

            return sb.ToString();            
        }
        public void InitializationAll()
        {
            treeTablePicker1.ComboboxInitialization();
            treeTablePicker2.ComboboxInitialization();
        }
    }
}
