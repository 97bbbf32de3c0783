/*
 * Declares only contracts and fields, no logic: fetching a table by id and time range, picking a
 * table, and the two operand drop-downs of a calculation unit.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace GalnoLin.UI.Analyse
{
    /// <summary>
    /// 按时间范围请求一张表
    /// </summary>
    public interface IRequestTable
    {
        DataTable Request(long id, DateTime begin, DateTime end);
    }

    /// <summary>
    /// 计算单元的界面：两个操作数的下拉框
    /// </summary>
    public class ComputContext
    {
        /// <summary>
        /// Both fields are public and start null; whoever builds the unit must assign them.
        /// </summary>
        public ComboBox data_A;
        public ComboBox data_B;
    }

    /// <summary>
    /// 可初始化下拉框的数据选择动作
    /// </summary>
    public interface IDataPickerInitialize
    {
    }

    /// <summary>
    /// 选择一张表
    /// </summary>
    public interface ITablePicker
    {
        DialogResult ShowPicker();
        long GetID();
        string GetName();
    }

    /// <summary>
    /// 用户在下拉框上的动作
    /// </summary>
    public interface IUserAction
    {
    }
}
