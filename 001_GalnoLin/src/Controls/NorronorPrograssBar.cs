/*
 * Draws a centered text string over a ProgressBar after the base control has painted. Text,
 * TextColor and TextFont each keep their value in a private field and call Invalidate, which
 * queues a repaint. When that paint message reaches WndProc, the base class paints the bar first,
 * then the stored text is drawn on top with the stored color and font.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace GalnoLin.Controls
{
    public class NorronorPrograssBar : ProgressBar
    {
        /// <summary>
        /// 文本内容
        /// </summary>
        private string text = "";
        /// <summary>
        /// 文本颜色
        /// </summary>
        private Color textColor = Color.Black;
        /// <summary>
        /// 文本字体
        /// </summary>
        private Font textfont = new Font("SimSun", 9);
        /// <summary>
        /// 文本内容
        /// </summary>
        [Browsable(true), Bindable(true)]//Bindable(true)属性让《文本内容》能绑定窗体文本框内容，使两者同步
        public override string Text
        {
            get
            {
                // Returns the private field rather than the base value. WndProc measures and draws
                // this same field, so what is set here is exactly what appears on the bar.
                return text;
            }

            set
            {
                text = value;

                this.Invalidate();// 强制重绘，不进行强制，进度条的文本不立即刷新
            }
        }
        /// <summary>
        /// 文本颜色
        /// </summary>
        public Color TextColor
        {
            get
            {
                return textColor;
            }

            set
            {
                textColor = value;
                this.Invalidate();// 强制重绘，不进行强制，进度条的文本不立即刷新
            }
        }
        /// <summary>
        /// 文本字体
        /// </summary>
        [Browsable(true)]//Browsable(true)表示该属性可以在Form窗体控件《属性》窗口中找到
        public Font TextFont
        {
            get
            {
                return textfont;
            }

            set
            {
                textfont = value;
                this.Invalidate();// 强制重绘，不进行强制，进度条的文本不立即刷新
            }
        }

        #region 重载消息函数主要完成文本的输出

        /// <summary>
        /// 自定义消息的处理。
        /// </summary>
        /// 主要用来进行消息的预处理，并将自己处理不了或不感兴趣的事件交给基类来处理。
        /// 当然，也可以根据消息类型来进行不同的响应，这样相当于重载了基类的处理过程，实现了所需要的功能。
        /// <param name="m">窗口消息</param>
        protected override void WndProc(ref Message m)
        {
            // The base paint must run first, otherwise the bar it draws would cover the text drawn
            // below.
            base.WndProc(ref m);   // 处理基类的消息，这样可以避免基类产生的自定义消息丢失

            //  这里的消息类型为WM_PAINT 
            if (m.Msg == 0x000F || m.Msg == 0x133)
            {
                // CreateGraphics rather than user32's GetWindowDC, which only Windows has.
                Graphics g = CreateGraphics();

                SolidBrush b = new SolidBrush(textColor);

                SizeF sizef = g.MeasureString(text, textfont);// 测量文本的宽度和高度

                // Centers the text by halving the leftover space. A 200×20 bar with text measuring
                // 60×12 gives x = 70 and y = 4. Text wider than the bar gives a negative x and is
                // clipped on both sides.
                float x = (Width - sizef.Width) / 2; // 计算要输出文本的实际坐标

                float y = (Height - sizef.Height) / 2;// 计算要输出文本的实际坐标

                g.DrawString(Text, textfont, b, x, y);//输出文本

                // The result is cleared only after the base call has already handled the message
                // and the text has been drawn.
                m.Result = IntPtr.Zero;

                g.Dispose(); // 释放设备环境

            }
        }

        #endregion
    }
}
