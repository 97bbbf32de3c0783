using System;
using System.Data;

namespace Norronor.Core.Repository.DBRepository
{
    /// <summary>
    /// 转换器接口，实现 Datatable 的转换
    /// </summary>
    interface IConverter
    {
        /// <summary>
        /// Converts the given table in place; there is no return value.
        /// </summary>
        void Convert(DataTable dt);
    }
}
