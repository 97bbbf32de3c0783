namespace GalnoLin.Interface
{
    /// <summary>
    /// 接受用户输入的对象
    /// </summary>
    public interface IUserInput
    {
    }
}
