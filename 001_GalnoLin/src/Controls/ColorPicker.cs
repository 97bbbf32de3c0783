/*
 * A 22 by 21 pixel user control that holds one Color in bkColor, read and written through
 * PickColor; the value starts as Color.Empty until something assigns it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoLin.Controls
{
	public class ColorPicker : UserControl
	{
		private ColorDialog color_picker;
		protected Color bkColor = Color.Empty;
		private IContainer components;
		public Color PickColor
		{
			get
			{
				return this.bkColor;
			}
			set
			{
				this.bkColor = value;
			}
		}
		public ColorPicker()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Disposes the designer container only on an explicit dispose, not from the finalizer
		/// path.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.color_picker = new ColorDialog();
			base.SuspendLayout();
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Name = "ColorPicker";
			base.Size = new Size(22, 21);
			base.ResumeLayout(false);
		}
	}
}
