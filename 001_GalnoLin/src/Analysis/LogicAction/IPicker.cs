namespace GalnoLin.Analysis.LogicAction
{
    /// <summary>
    /// 选择器
    /// </summary>
    public interface IPicker
    {
    }

    /// <summary>
    /// 选择完成后执行
    /// </summary>
    public delegate void OnCompleteAction(IPicker picker);
}
