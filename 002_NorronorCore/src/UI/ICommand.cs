/*
 * Minimal command contract with a single parameterless Execute action.
 */
namespace Norronor.Core.UI
{
    interface ICommand
    {
        void Execute();
    }
}
