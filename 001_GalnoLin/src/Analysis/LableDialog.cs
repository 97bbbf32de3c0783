/*
 * Builds a fixed tool window where the user types label text and picks its color and font size.
 * The caller reads LableText, LabelTextColor and LabelTextFontSize once the dialog returns OK. OK
 * stays disabled, and cannot close the dialog, until the text holds a non-blank character.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalnoLin.Controls;

namespace GalnoLin.Analysis
{
    /// <summary>
    /// 在图表上插入文字标签的窗口：文字、颜色、字号。调用方设置Location后显示，文字不能为空。
    /// </summary>
    public class LableDialog : Form
    {
        /// <summary>
        /// Each color becomes a 16-pixel swatch at x = 84 + i*24, so the seventh sits at 228 and
        /// ends at 244, inside the 266-pixel client width.
        /// </summary>
        private static readonly Color[] presetColors = { Color.Red, Color.Black, Color.Blue, Color.Green, Color.DarkOrange, Color.Purple, Color.Gray };
        private static readonly float[] fontSizes = { 9, 10, 11, 12, 14, 16, 18, 20, 24, 28, 36 };

        private readonly TextBox textBox = new TextBox { Location = new Point(50, 10), Size = new Size(206, 21) };
        private readonly ColorPlan colorPlan = new ColorPlan { Location = new Point(50, 40), Size = new Size(22, 22) };
        private readonly ComboBox sizeBox = new ComboBox { Location = new Point(50, 72), Size = new Size(60, 20), DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button okButton = new Button { Text = "确定", Location = new Point(120, 70), Size = new Size(64, 24), Enabled = false };

        public LableDialog()
        {
            Text = "插入标签";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(266, 104);
            Controls.Add(new Label { Text = "文字", Location = new Point(10, 13), AutoSize = true });
            Controls.Add(new Label { Text = "颜色", Location = new Point(10, 44), AutoSize = true });
            Controls.Add(new Label { Text = "字号", Location = new Point(10, 75), AutoSize = true });
            Controls.Add(textBox);
            Controls.Add(colorPlan);
            for (int i = 0; i < presetColors.Length; i++)
            {
                Label swatch = new Label { BackColor = presetColors[i], Location = new Point(84 + i * 24, 43), Size = new Size(16, 16), BorderStyle = BorderStyle.FixedSingle, Cursor = Cursors.Hand };
                swatch.Click += (sender, e) => LabelTextColor = ((Control)sender).BackColor;
                Controls.Add(swatch);
            }
            foreach (float size in fontSizes) sizeBox.Items.Add(size);
            // Must be the float 12f: the list holds boxed floats, and a boxed int 12 would not
            // equal any of them.
            sizeBox.SelectedItem = 12f;
            Controls.Add(sizeBox);
            Button cancelButton = new Button { Text = "取消", Location = new Point(192, 70), Size = new Size(64, 24), DialogResult = DialogResult.Cancel };
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            // Whitespace-only text, such as two spaces, trims to length 0 and keeps OK disabled.
            textBox.TextChanged += (sender, e) => okButton.Enabled = textBox.Text.Trim().Length > 0;
            // Previews the chosen color on the typed text.
            colorPlan.ColorChanged += (sender, e) => textBox.ForeColor = colorPlan.SelectedColor;
            okButton.Click += (sender, e) =>
            {
                // Sets OK only while the button is enabled, so the dialog cannot return OK with
                // blank text.
                if (okButton.Enabled) DialogResult = DialogResult.OK;
            };
            LabelTextColor = Color.Red;
        }

        /// <summary>
        /// 标签文字的颜色
        /// </summary>
        public Color LabelTextColor
        {
            get { return colorPlan.SelectedColor; }
            set { colorPlan.SelectedColor = value; }
        }

        /// <summary>
        /// 标签文字
        /// </summary>
        public string LableText
        {
            // Returned untrimmed, so leading and trailing spaces stay in the label.
            get { return textBox.Text; }
        }

        /// <summary>
        /// 标签文字的字号（磅）
        /// </summary>
        public float LabelTextFontSize
        {
            // Unboxes the selected item, which only works because every item was added as a float.
            get { return (float)sizeBox.SelectedItem; }
        }
    }
}
