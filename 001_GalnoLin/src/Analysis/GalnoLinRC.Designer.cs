namespace GalnoLin.Analysis {
    /// <summary>
    ///   图表窗口（MyChartForm、DataPropertyForm）所用图片的强类型资源类，读取 GalnoLinRC.resx。
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GalnoLinRC {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal GalnoLinRC() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GalnoLin.Analysis.GalnoLinRC", typeof(GalnoLinRC).Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap arrow_1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arrow_1", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap arrow_2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arrow_2", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap color_1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("color_1", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap color_2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("color_2", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap ellipse_1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ellipse_1", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap ellipse_2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("ellipse_2", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap erase_1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("erase_1", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap erase_2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("erase_2", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap line_1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("line_1", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap line_2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("line_2", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap parallelline_1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("parallelline_1", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap parallelline_2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("parallelline_2", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap rect_1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rect_1", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap rect_2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rect_2", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap verticalline_1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("verticalline_1", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap verticalline_2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("verticalline_2", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 十字线显示 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("十字线显示", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 十字线隐藏 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("十字线隐藏", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 右轴默认 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("右轴默认", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 左轴默认 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("左轴默认", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 图例位置 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("图例位置", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 图表右移按下 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("图表右移按下", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 图表右移默认 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("图表右移默认", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 图表左移按下 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("图表左移按下", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 图表左移默认 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("图表左移默认", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 图表放大按下 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("图表放大按下", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 图表放大默认 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("图表放大默认", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 图表缩小按下 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("图表缩小按下", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 图表缩小默认 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("图表缩小默认", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 折线不可用 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("折线不可用", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 折线未选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("折线未选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 折线选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("折线选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 柱状不可用 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("柱状不可用", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 柱状未选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("柱状未选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 柱状选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("柱状选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 柱状堆积不可用 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("柱状堆积不可用", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 柱状堆积未选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("柱状堆积未选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 柱状堆积选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("柱状堆积选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 点状不可用 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("点状不可用", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 点状未选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("点状未选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 点状选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("点状选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 线宽 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("线宽", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 线宽1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("线宽1", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 线宽2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("线宽2", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 线宽3 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("线宽3", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 线宽4 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("线宽4", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 线宽5 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("线宽5", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 线宽选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("线宽选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 线宽默认 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("线宽默认", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 面积不可用 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("面积不可用", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 面积未选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("面积未选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 面积选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("面积选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 面积堆积不可用 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("面积堆积不可用", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 面积堆积未选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("面积堆积未选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 面积堆积选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("面积堆积选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 饼状不可用 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("饼状不可用", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 饼状未选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("饼状未选中", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap 饼状选中 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("饼状选中", resourceCulture)));
            }
        }
    }
}
