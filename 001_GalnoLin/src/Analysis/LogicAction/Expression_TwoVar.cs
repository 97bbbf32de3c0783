/*
 * Implements IUserAction with protected slots for two combo boxes and a TreePicker, which the
 * class itself leaves null. Its one handler casts the sender to ComboBox, so a sender of any other
 * type throws InvalidCastException.
 */
using System.Windows.Forms;

using GalnoLin.UI.Analyse;

namespace GalnoLin.Analysis.LogicAction
{
    #region class 图形表达式 [abandon]
    public class Expression_TwoVar : IUserAction
    {
        #region 私有变量
        protected ComboBox picker_A = null;
        protected ComboBox picker_B = null;
        protected TreePicker picker = null;
        #endregion

        public Expression_TwoVar()
        { }

        #region IUserAction Members

        /// <summary>
        /// 动作发生前,数据准备
        /// </summary>
        /// <param name="sender"></param>
        public void OnComboBoxExpendBefore(object sender)
        {
            ComboBox cp = (ComboBox)sender;
        }

        #endregion
    }
    #endregion
}
