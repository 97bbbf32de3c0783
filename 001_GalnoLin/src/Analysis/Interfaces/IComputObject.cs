/*
 * Declares an object that gives a result table for a time range, or a formula by unit and name.
 */
using System.Data;
using GalnoLin.Analysis.Formula;

namespace GalnoLin.Analysis.Interfaces
{
    /// <summary>
    /// 计算对象：按时间范围给出计算结果，或给出对应的公式
    /// </summary>
    public interface IComputObject
    {
        DataTable GetResult(int beginTime, int endTime);

        BaseFormula GetFormula(string unit, string name);
    }
}
