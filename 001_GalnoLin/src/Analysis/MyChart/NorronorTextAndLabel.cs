/*
 * Implements a one-line editable title control: a borderless, centered text box that grows and
 * shrinks to fit its text and stays horizontally centered in the control. A small icon label
 * appears beside the box on hover. A coloured border is painted on the control while the box is
 * being edited and painted white again when editing ends. Text changes that leave the box
 * non-empty are passed on to subscribers through the TitleTextChanged handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace GalnoLin.Analysis.MyChart
{
    public class NorronorTextAndLabel : UserControl
    {
        private System.ComponentModel.IContainer components;
        private TextBox textBox1;
        private Label label1;

        public NorronorTextAndLabel()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Public delegate field that is raised with this control as sender after each text change
        /// leaving the box non-empty. Clearing the text does not raise it.
        /// </summary>
        public EventHandler TitleTextChanged;
        public string TitleText
        {
            get
            {
                return textBox1.Text;
            }
            set
            {
                textBox1.Text = value;
            }
        }
        /// <summary>
        /// Resizes the box to the measured text width, then re-centers it. When every character
        /// matches the regex range, the padding is 14 pixels instead of 8. Empty text falls back to
        /// a fixed width of 80.
        /// </summary>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox tb = (TextBox)sender;
                if ((sender as TextBox).Text != "")
                {
                    if ((sender as TextBox).TextLength >= 1)
                    {
                        Graphics gs = (sender as TextBox).CreateGraphics();
                        SizeF sizef = gs.MeasureString((sender as TextBox).Text, (sender as TextBox).Font);
                        if (Regex.IsMatch((sender as TextBox).Text, "^[\x4e00-\x9fa5]+$"))
                        {

                            (sender as TextBox).Width = (int)sizef.Width+14;
                        }
                        else
                        {
                            (sender as TextBox).Width = (int)sizef.Width+8;
                        }
                    }
                    if (TitleTextChanged != null)
                    {
                        TitleTextChanged(this, new System.EventArgs());
                    }
                }
                else
                {
                    (sender as TextBox).Width = 80;
                }
                // Same centering rule as the SizeChanged handler. For example, a control 400 wide
                // with a box 100 wide gives (400-100)/2-16 = 134. Any result of zero or less is
                // clamped to 1 so the box never goes off the left edge.
                var Width_ = (this.Width - textBox1.Width) / 2-16;
                textBox1.Location = new Point(Width_ > 0 ? Width_ : 1, textBox1.Location.Y);
            }
        }

        /// <summary>
        /// Entering edit mode hides the icon and caps the box width at the control width less 22,
        /// so typed text cannot widen it past the control. It then paints a blue border around the
        /// control's client area.
        /// </summary>
        private void textBox1_MouseDown(object sender, MouseEventArgs e)
        {
            label1.Visible = false;
            textBox1.MaximumSize = new Size(this.Width - 16 - 6, this.Height);
            var rec = this.ClientRectangle;
            var graphic = this.CreateGraphics();
            ControlPaint.DrawBorder(graphic, rec,
            Color.FromArgb(122, 157, 207), ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// The icon is shown only while the box is not focused, placed just right of the box's
        /// current right edge and raised above the box.
        /// </summary>
        private void textBox1_MouseEnter(object sender, EventArgs e)
        {
            if (!textBox1.Focused)
            {
                label1.Visible = true;
                label1.Location = new Point(textBox1.Location.X + textBox1.Width, 1);
                label1.BringToFront();
            }
        }

        private void textBox1_MouseLeave(object sender, EventArgs e)
        {
            label1.Visible = false;
        }

        /// <summary>
        /// Painting the border white over the same client rectangle erases the blue edit border
        /// drawn on mouse down.
        /// </summary>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            var rec = this.ClientRectangle;
            var graphic = this.CreateGraphics();
            ControlPaint.DrawBorder(graphic, rec,
            Color.White, ButtonBorderStyle.Solid);
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Tab)
            {
                // A label cannot take focus, so the Leave handler is called here to repaint the
                // border white.
                label1.Select();
                textBox1_Leave(textBox1, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Keeps the box centered when the host resizes the control, using the same formula and
        /// clamp as the text-change handler.
        /// </summary>
        private void NorronorTextAndLabel_SizeChanged(object sender, EventArgs e)
        {
            var Width_ = (this.Width - textBox1.Width) / 2-16;
            textBox1.Location = new Point(Width_ > 0 ? Width_ : 1, textBox1.Location.Y);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The box starts with width 0 and a maximum size of 380x20 until text arrives. The icon
        /// label starts hidden and only appears on hover.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.BackColor = Color.White;
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Font = new Font("宋体", 13F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.textBox1.Location = new Point(158, 3);
            this.textBox1.MaximumSize = new Size(380, 20);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(0, 20);
            this.textBox1.TabIndex = 1;
            this.textBox1.TextAlign = HorizontalAlignment.Center;
            this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
            this.textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
            this.textBox1.Leave += new EventHandler(this.textBox1_Leave);
            this.textBox1.MouseDown += new MouseEventHandler(this.textBox1_MouseDown);
            this.textBox1.MouseEnter += new EventHandler(this.textBox1_MouseEnter);
            this.textBox1.MouseLeave += new EventHandler(this.textBox1_MouseLeave);
            // 
            // label1
            // 
            this.label1.BackColor = Color.Transparent;
            this.label1.Image = GalnoLin.Properties.Resources.文字可编辑;
            this.label1.Location = new Point(282, 1);
            this.label1.Name = "label1";
            this.label1.Size = new Size(16, 16);
            this.label1.TabIndex = 2;
            this.label1.Visible = false;
            // 
            // NorronorTextAndLabel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Name = "NorronorTextAndLabel";
            this.Size = new Size(400, 25);
            this.SizeChanged += new EventHandler(this.NorronorTextAndLabel_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
