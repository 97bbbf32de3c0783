/*
 * Gives NorronorImageCombobox a second class name, adding nothing and handing the container to the
 * base constructor.
 */
using System.ComponentModel;

namespace GalnoLin.Controls
{
    /// <summary>
    /// 自定义边框颜色的下拉框，与 NorronorImageCombobox 相同（BorderColor、HollImage），
    /// 设计器代码中两个名字都在用。
    /// </summary>
    public class NorronorCustomCombobox : NorronorImageCombobox
    {
        public NorronorCustomCombobox(IContainer container)
            : base(container)
        {
        }
    }
}
