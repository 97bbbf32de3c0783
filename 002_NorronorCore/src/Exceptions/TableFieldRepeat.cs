/*
 * Exception carrying a message and, optionally, the table field it concerns.
 */
using System;
using Norronor.Core.Entity;

namespace Norronor.Core.Exceptions
{
    public class TableFieldRepeat:Exception
    {
        public TableFieldRepeat(string msg):base(msg) { }
        public TableContent.TableField Field { get; set; }
    }
}
