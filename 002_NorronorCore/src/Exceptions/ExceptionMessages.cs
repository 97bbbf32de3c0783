/*
 * Constant display messages for network, local network configuration and unknown exceptions.
 */
using System;

namespace Norronor.Core.Exceptions
{
    public static class ExceptionErroMsg
    {
        public const string WebException = "网络异常";
        public const string InvalidOperationException = "本地网络环境设置异常";
        public const string Exception = "发生未知异常";
    }
}
