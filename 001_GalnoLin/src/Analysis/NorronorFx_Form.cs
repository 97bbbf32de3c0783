/*
 * Acts as a three-level picker over nested dictionaries. SetData lists the outer keys in the combo
 * box; picking one fills listBox1 with its inner keys, and picking one of those fills listBox2
 * with formula names. Double-clicking a formula stores it and its two names, then sets
 * DialogResult. GetInstanceForm hands out one lazily created shared instance.
 */
using GalnoLin.Analysis.Formula;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GalnoLin.Analysis
{
    public partial class NorronorFx_Form : Form
    {
        protected string sort_name = string.Empty;
        protected string item_name = string.Empty;
        protected BaseFormula curFormula;
        /// <summary>
        /// Created on the first GetInstanceForm call and reused afterwards, so the last choices
        /// stay on the instance.
        /// </summary>
        private static NorronorFx_Form g_inst;

        public NorronorFx_Form()
        {
            InitializeComponent();
        }
        public void SetData(Dictionary<string, Dictionary<string, Dictionary<string, BaseFormula>>> data)
        {
            BindingSource binding = new BindingSource();
            binding.DataSource = data;
            comboBox1.DisplayMember = "Key";
            comboBox1.ValueMember = "Value";
            // DisplayMember and ValueMember are set before DataSource, so each entry shows the key
            // and SelectedValue yields the inner dictionary that the combo handler casts.
            comboBox1.DataSource = binding;
        }

        public static NorronorFx_Form GetInstanceForm()
        {
            if (g_inst == null) g_inst = new NorronorFx_Form();
            return g_inst;
        }

        public BaseFormula SelectedFormula
        {
            get
            {
                return curFormula;
            }
            set
            {
                curFormula = value;
            }
        }

        public string SortName
        {
            get
            {
                return sort_name;
            }
        }
        public string ItemName
        {
            get
            {
                return item_name;
            }
        }
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox combo = (ComboBox)sender;
            // The cast depends on the nesting passed to SetData; SelectedValue is the Value of the
            // selected KeyValuePair.
            Dictionary<string, Dictionary<string, BaseFormula>> dictionary =
                (Dictionary<string, Dictionary<string, BaseFormula>>)combo.SelectedValue;

            BindingSource binding = new BindingSource();
            binding.DataSource = dictionary;
            listBox1.DisplayMember = "Key";
            listBox1.ValueMember = "Value";
            listBox1.DataSource = binding;
        }
        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBox box = (ListBox)sender;
            Dictionary<string, BaseFormula> dictionary = (Dictionary<string, BaseFormula>)box.SelectedValue;

            BindingSource binding = new BindingSource();
            binding.DataSource = dictionary;
            listBox2.DisplayMember = "Key";
            listBox2.ValueMember = "Value";
            listBox2.DataSource = binding;
        }
        private void listBox2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListBox box = (ListBox)sender;
            // With no item selected, SelectedValue is null and the else branch sets Cancel.
            BaseFormula formula = ((BaseFormula)box.SelectedValue);

            if (formula != null)
            {
                curFormula = formula;

                // Text returns the selected entry's display text, which is the dictionary key.
                item_name = box.Text;
                sort_name = listBox1.Text;
                // Under ShowDialog this closes the form, and the caller can then read
                // SelectedFormula, SortName and ItemName.
                DialogResult = DialogResult.OK;
            }
            else
                DialogResult = DialogResult.Cancel;
        }
    }
}
