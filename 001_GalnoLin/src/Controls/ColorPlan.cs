/*
 * A small colour-swatch control that shows its selected colour as its background and draws a
 * one-pixel border in BorderColor on each paint. Clicking it opens a ColorDialog whose
 * custom-colour slots are preloaded from Data/MyColorData.xml next to the executable. If the user
 * confirms, the chosen colour becomes SelectedColor, which raises ColorChanged. The custom colours
 * are written back to the same file after the dialog closes, on OK or cancel alike, so slot edits
 * persist either way.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace GalnoLin.Controls
{
    public class ColorPlan : UserControl
    {
        public event EventHandler ColorChanged;

        private IContainer components = null;

        protected Color borderColor = Color.FromArgb(205, 205, 205);

        public ColorPlan()
        {
            InitializeComponent();
        }
        private void ColorPlan_Click(object sender, EventArgs e)
        {
            ColorDialog _ColorDialog = new ColorDialog();
            // ReadColor returns an empty list when the file is missing, so the dialog then starts
            // with its default custom slots.
            _ColorDialog.CustomColors = ReadColor().ToArray();
            if (_ColorDialog.ShowDialog() == DialogResult.OK)
            {
                SelectedColor = _ColorDialog.Color;
                SaveColor(_ColorDialog.CustomColors);
            }
            else
            {
                // Saving on cancel as well keeps custom slots the user edited before cancelling.
                SaveColor(_ColorDialog.CustomColors);
            }
        }

        public Color SelectedColor
        {
            get
            {
                // The colour lives in BackColor, so setting BackColor directly changes the swatch
                // without raising ColorChanged.
                return this.BackColor;
            }

            set
            {
                this.BackColor=value;
                // The event fires on every assignment, even when the new colour equals the old
                // one.
                if (ColorChanged != null)
                {
                    ColorChanged(this, new EventArgs());
                }
            }
        }

        private List<int> ReadColor()
        {
            List<int> intColor = new List<int>();
             string exepath = Application.ExecutablePath;
            exepath = Path.Combine(Path.GetDirectoryName(exepath), "Data", "MyColorData.xml");
            if (File.Exists(exepath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(exepath);
                XmlElement root = xmlDoc.DocumentElement;

                foreach (XmlNode node in root.ChildNodes)
                {
                    // Every child element's text must parse as an integer; Convert.ToInt32 throws
                    // on anything else, and nothing here catches it.
                    intColor.Add(Convert.ToInt32(node.InnerText));
                }
            }
            return intColor;
        }

        private void SaveColor(int[] color_array)
        {
            string exepath = Application.ExecutablePath;
            exepath = Path.Combine(Path.GetDirectoryName(exepath), "Data", "MyColorData.xml");

            // Each save rebuilds the document from scratch, so the file always holds exactly the
            // slots passed in.
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                //加入一个根元素
                XmlElement root = xmlDoc.CreateElement("ColorPlan");
                xmlDoc.AppendChild(root);
                //加入另外一个元素
                foreach (int color in color_array)
                {
                    XmlElement xe2 = xmlDoc.CreateElement("Color");
                    xe2.InnerText = color.ToString();
                    root.AppendChild(xe2);
                }

                // If the Data folder does not exist, Save throws DirectoryNotFoundException, an
                // IOException, which the catch below swallows, so the colours are silently not
                // stored.
                xmlDoc.Save(exepath);
            }
            catch (XmlException)
            {
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
        private void ColorPlan_Paint(object sender, PaintEventArgs e)
        {
            // The border follows the area being repainted in this pass rather than the whole
            // client rectangle.
            Rectangle borderrectangle = e.ClipRectangle;

            ControlPaint.DrawBorder(e.Graphics, borderrectangle, borderColor, 1, ButtonBorderStyle.Solid,
                                        borderColor, 1, ButtonBorderStyle.Solid,
                                        borderColor,1, ButtonBorderStyle.Solid,
                                        borderColor,1, ButtonBorderStyle.Solid);
        }

        public Color BorderColor
        {
            get { return borderColor; }
            // The setter does not invalidate the control, so a new border colour appears only at
            // the next repaint.
            set { borderColor = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ColorPlan
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Name = "ColorPlan";
            this.Size = new Size(22, 22);
            this.Click += new EventHandler(this.ColorPlan_Click);
            this.Paint += new PaintEventHandler(this.ColorPlan_Paint);
            this.ResumeLayout(false);
        }
    }
}
