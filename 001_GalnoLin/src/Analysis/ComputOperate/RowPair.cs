/*
 * Generic holders that only store what the constructor receives: RowPair pairs a left-table row
 * with a right-table row, and TimeValue pairs a time point with its computed data.
 */
namespace GalnoLin.Analysis.ComputOperate
{
    /// <summary>
    /// 左右两表的一对行
    /// </summary>
    public class RowPair<L, R>
    {
        public L left;
        public R right;

        public RowPair(L left, R right)
        {
            this.left = left;
            this.right = right;
        }
    }

    /// <summary>
    /// 一个时间点及其计算结果
    /// </summary>
    public class TimeValue<T, D>
    {
        public T time;
        public D data;

        public TimeValue(T time, D data)
        {
            this.time = time;
            this.data = data;
        }
    }
}
