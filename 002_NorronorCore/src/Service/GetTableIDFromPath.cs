/*
 * Callback signature that maps a path string to a long table id.
 */
namespace Norronor.Core.Service
{
    public delegate long GetTableIDFromPath(string path);
}
