/*
 * Maps an XML document whose root element is Root onto objects through XmlSerializer attributes.
 * The root's maxpageNum attribute becomes an int, and each child element named result becomes a
 * RootResult whose seven string and uint properties are read from attributes of the same names.
 * The nested class carries AnonymousType, so XmlSerializer describes it as an anonymous type in a
 * schema rather than a named one. Every property only wraps a private field, with no checks and no
 * defaults beyond the type defaults.
 */
using System;
using System.Collections.Generic;

namespace Norronor.Core.Entity.Transfer
{
    [System.Xml.Serialization.XmlRootAttribute("Root")]
    [Serializable()]
    [System.Xml.Serialization.XmlType(AnonymousType = true)]
    public class KeywordSearchResult
    {
        private System.Collections.Generic.List<RootResult> resultField;

        /// <summary>
        /// Stays 0 when the root element has no maxpageNum attribute, since nothing else sets it.
        /// </summary>
        private int maxpageNumField;

        /// <summary>
        /// Each repeated result element under the root becomes one list entry, in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("result")]
        public System.Collections.Generic.List<RootResult> result
        {
            get
            {
                return this.resultField;
            }
            set
            {
                this.resultField = value;
            }
        }

        /// <summary>
        /// Read from an attribute on the root element itself, not from a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int maxpageNum
        {
            get
            {
                return this.maxpageNumField;
            }
            set
            {
                this.maxpageNumField = value;
            }
        }
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
        public class RootResult
        {

            private string indNameField;

            private string dNameField;

            private string vNameField;

            private string cnNameField;

            private string unitField;

            /// <summary>
            /// meta_id and cyl_id are uint, so a negative or non-numeric attribute value makes
            /// deserialization throw instead of being stored.
            /// </summary>
            private uint meta_idField;

            private uint cyl_idField;

            /// <summary>
            /// Each property is an attribute of its result element with exactly the property's
            /// name, and XML names are case-sensitive, so indName will not match an attribute
            /// spelled IndName.
            /// </summary>
            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string indName
            {
                get
                {
                    return this.indNameField;
                }
                set
                {
                    this.indNameField = value;
                }
            }

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string dName
            {
                get
                {
                    return this.dNameField;
                }
                set
                {
                    this.dNameField = value;
                }
            }

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string vName
            {
                get
                {
                    return this.vNameField;
                }
                set
                {
                    this.vNameField = value;
                }
            }

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string cnName
            {
                get
                {
                    return this.cnNameField;
                }
                set
                {
                    this.cnNameField = value;
                }
            }

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public string unit
            {
                get
                {
                    return this.unitField;
                }
                set
                {
                    this.unitField = value;
                }
            }

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public uint meta_id
            {
                get
                {
                    return this.meta_idField;
                }
                set
                {
                    this.meta_idField = value;
                }
            }

            [System.Xml.Serialization.XmlAttributeAttribute()]
            public uint cyl_id
            {
                get
                {
                    return this.cyl_idField;
                }
                set
                {
                    this.cyl_idField = value;
                }
            }
        }
    }
}
