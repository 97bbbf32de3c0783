/*
 * Draws a combo box with a custom border, an optional full-size image and list items with a
 * selection highlight and an image for each index. After the base window procedure paints, WndProc
 * draws over the control itself. It draws either HollImage stretched over the whole control or a
 * square frame at the right end, then a frame around the whole control in BorderColor. OnDrawItem
 * fills each item row and draws the image at the same index from DropDownImageList before DrawItem
 * handlers run.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace GalnoLin.Controls
{
    public class NorronorImageCombobox:ComboBox
    {
        private System.Drawing.Color bordercolor = System.Drawing.Color.Black;
        private Image hollimage;
        private ImageList dropDownImageList1;
        public NorronorImageCombobox()
        {
            // Owner drawing is what makes OnDrawItem run for each item; DropDownList prevents text
            // editing.
            this.DrawMode = DrawMode.OwnerDrawVariable;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }
        public NorronorImageCombobox(System.ComponentModel.IContainer container)
        {
            // Unlike the parameterless constructor, this one leaves DrawMode and DropDownStyle at
            // their ComboBox defaults.
            container.Add(this);
        }
        protected override void WndProc(ref Message m)
        {
            // The base runs first, so the frame drawn below ends up on top of the standard
            // painting.
            base.WndProc(ref m);
            if (m.Msg == 0x000F || m.Msg == 0x0133)
            {
                // Drawn on the control itself: user32's window DC is not there under Mono.
                Graphics g = Graphics.FromHwnd(m.HWnd);
                if (this.hollimage != null)
                {
                    g.DrawImage(this.hollimage,  new Rectangle(0,0,this.Width,this.Height));
                }
                else
                {
                    // The square is as wide as the control is high and sits at the right edge; for
                    // example, Width 120 and Height 21 give a 21 by 21 square starting at x 100.
                    ControlPaint.DrawBorder(g,
                        new Rectangle(this.Width - this.Height + 1, 0, this.Height, this.Height),
                        bordercolor, ButtonBorderStyle.Solid);
                }
                ControlPaint.DrawBorder(g,
                    new Rectangle(0, 0, this.Width, this.Height),
                    bordercolor, ButtonBorderStyle.Solid);
                g.Dispose();
            }
        }
        public Color BorderColor
        {
            get
            {
                return bordercolor;
            }
            set
            {
                bordercolor = value;
            }
        }
        public Image HollImage
        {
            get
            {
                return hollimage;
            }
            set
            {
                hollimage = value;
            }
        }
        public ImageList DropDownImageList
        {
            get
            {
                return dropDownImageList1;
            }
            set
            {
                dropDownImageList1 = value;
            }
        }
         
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // The background is drawn before this check, so an empty list or index -1 still gets
            // its background.
            if (this.Items.Count == 0 || e.Index == -1) return;
            SolidBrush brush;
            Rectangle rect;
            if ((e.State & DrawItemState.Selected) != 0)
            {
                brush = new SolidBrush(Color.FromArgb(202, 215, 236));
                rect = new System.Drawing.Rectangle(e.Bounds.X, e.Bounds.Y,
                 e.Bounds.Width, e.Bounds.Height);
                e.Graphics.FillRectangle(brush, rect);
            }
            else
            {
                SolidBrush brush1 = new SolidBrush(Color.FromArgb(255, 255, 255));
                e.Graphics.FillRectangle(brush1, e.Bounds);

            }
            if (this.dropDownImageList1 != null)
            {
                if (dropDownImageList1.Images != null)
                {
                    // Items beyond the image count get no image. The image rectangle is fixed at x
                    // 1 and 82 by 16, whatever the item bounds are.
                    if (e.Index < dropDownImageList1.Images.Count)
                    {
                        Rectangle rect1 = new Rectangle(1, e.Bounds.Y, 82, 16);
                        Graphics g = e.Graphics;
                        g.DrawImage(dropDownImageList1.Images[e.Index], rect1);
                    }
                }
            }
            // No item text is drawn here; the base call raises DrawItem so that subscribers can
            // add it.
            base.OnDrawItem(e);
        }
    }
}
