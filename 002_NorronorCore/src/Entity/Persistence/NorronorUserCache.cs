/*
 * Serializable holder for a saved login name, password, and auto-login and save-password flags.
 */
using System;

namespace Norronor.Core.Entity.Persistence
{
    [Serializable]
    public class NorronorUserCache
    {
        public string LoginName { get; set; }

        public string LoingPassword { get; set; }

        public bool IsAutoLogin { get; set; }

        public bool IsSavePassword { get; set; }
    }
}
