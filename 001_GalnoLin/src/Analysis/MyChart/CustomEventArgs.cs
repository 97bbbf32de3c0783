/*
 * Event arguments that carry one typed value. The check variant also reports whether the item
 * became checked or unchecked.
 */
using System;

namespace GalnoLin.Analysis.MyChart
{
    /// <summary>
    /// 携带一个参数的事件参数
    /// </summary>
    public class CustomEventArgs<T> : EventArgs
    {
        public T EventParameter { get; set; }
    }

    /// <summary>
    /// 数据属性中勾选项（最大值、最小值、平均值）变化的事件参数：是否勾选，以及对应的对象
    /// </summary>
    public class CheckDataPropertyEventArgs<T> : EventArgs
    {
        public bool Checked { get; set; }
        public T EventParameter { get; set; }
    }
}
