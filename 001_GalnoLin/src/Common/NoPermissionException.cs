/*
 * An exception carrying a target name that can only be set after construction, since no
 * constructor takes it.
 */
using System;

namespace GalnoLin.Common
{
    public class NoPermissionException : Exception
    {
        protected string targetName = string.Empty;
        public NoPermissionException() { }

        public string TargetName
        {
            get { return targetName; }
            set { targetName = value; }
        }
    }
}
