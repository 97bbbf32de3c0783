/*
 * Holds the login name, password and auto-login flag that the login form serializes to
 * userInfo.dat. The password field keeps the encrypted text supplied by the caller, and reading
 * LoingPassword decrypts it, except that an empty string is returned as it is.
 */
using System;

namespace GalnoLin.entity
{
    /// <summary>
    /// 本地保存的用户
    /// </summary>
    [Serializable]
    public class LocalSavedUser
    {
        private string _loginName;//登录名
        /// <summary>
        /// Holds the encrypted text, or "" when no password was saved.
        /// </summary>
        private string _loingPassword;//登录密码
        private bool _autoLogin;//自动登录
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="loginName">登录名</param>
        /// <param name="loginPwd">登录密码</param>
        /// <param name="autoLogin">是否自动登录</param>
        public LocalSavedUser(string loginName, string loginPwd, bool autoLogin)
        {
            _loginName = loginName;
            _loingPassword = loginPwd;
            _autoLogin = autoLogin;
        }
        /// <summary>
        /// 登录名
        /// </summary>
        public string LoginName
        {
            get { return _loginName; }
            set { _loginName = value; }
        }
        /// <summary>
        /// 登录密码
        /// </summary>
        public string LoingPassword
        {
            get {
                // "" means no saved password and is returned without decrypting, which is the
                // value the login form compares against.
                if (_loingPassword!="")
                {
                    return Norronor.Core.Utils.Encrypt.DecryptDES(_loingPassword);
                }
                return _loingPassword;
            }
            // The value is stored as given without encrypting, so callers must pass ciphertext for
            // the getter to decrypt.
            set { _loingPassword = value; }
        }
        /// <summary>
        /// 是否自动登录
        /// </summary>
        public bool AutoLogin
        {
            get { return _autoLogin; }
            set { _autoLogin = value; }
        }

    }
}
