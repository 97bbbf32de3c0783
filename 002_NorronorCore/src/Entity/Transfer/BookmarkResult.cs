/*
 * Maps to an XML root named result carrying a boolean state and a message string.
 */
using System;

namespace Norronor.Core.Entity.Transfer
{
    [Serializable, System.Xml.Serialization.XmlRoot("result")]
    public class BookmarkResult
    {
        /// <summary>
        ///  true
        ///  false
        /// </summary>
        public bool state { get; set; }
        public string message { get; set; }
    }
}
