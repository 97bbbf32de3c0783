/*
 * Application entry point plus registry helpers. Main enables visual styles, makes the startup
 * folder the working directory and records a compatibility-layer value for the running exe under
 * the current user. It then runs UpdateForm. The helpers create a URL protocol key under
 * HKEY_CLASSES_ROOT whose open command launches the exe. Program and Register each hold their own
 * copy of the existence check and the removal, and Register's version also rewrites a command that
 * differs. Register's two register methods, both UnReg and both IsRegistryExist catch and drop
 * exceptions, so a refused registry write does not reach the caller.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace MivoFen
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The exe's folder: under Mono the process's main module is the runtime, not this exe.
            Directory.SetCurrentDirectory(Application.StartupPath);
            //写上 RUNASADMIN ，以保证以后每次打开程序都弹出管理员权限提示
            Register.RegisterNorronorToCurrentUser(Process.GetCurrentProcess().MainModule.FileName, "RUNASADMIN");
            // Run blocks until UpdateForm closes; the registry value above is already written
            // before the form appears.
            Application.Run(new UpdateForm());
        }

        public static void RegisterNorronorToLocalMachine()
        {
            string submitkey = @"Norronor\shell\open\command";
            // The tree is rebuilt only when the command key cannot be opened. An existing command
            // is left as it is, even if it points at another exe path.
            if (IsRegistryExist(submitkey) == false)
            {
                //如果不存在，先删除之前的，在建立
                UnReg();
                RegistryKey root = Registry.ClassesRoot.CreateSubKey("Norronor");
                RegistryKey shell = root.CreateSubKey("shell");
                RegistryKey open = shell.CreateSubKey("open");
                RegistryKey command = open.CreateSubKey("command");
                // An empty "URL Protocol" value on the root key is what marks it as a URL protocol
                // handler to the Windows shell.
                root.SetValue("URL Protocol", "");
                string appname = Process.GetCurrentProcess().MainModule.FileName;
                // Quotes the exe path so paths with spaces survive. No %1 is appended, so the
                // launching URL is not passed to the program.
                command.SetValue("", "\"" + appname + "\"");//"%1"  运行时以后可能带参，但没有
            }

        }

        /// <summary>
        /// 删除Bric
        /// </summary>
        public static void UnReg()
        {
            try
            {
                Registry.ClassesRoot.DeleteSubKeyTree("Norronor");
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// 判断Bric注册表是否已经注册
        /// </summary>
        public static bool IsRegistryExist(string subkey)
        {
            bool flag = false;
            try
            {
                // Opening with write access means a key that exists but cannot be opened writable
                // is reported as absent, through the catch.
                return Registry.ClassesRoot.OpenSubKey(subkey, true) != null;
            }
            catch (Exception e)
            {
                flag = false;
            }

            return flag;
        }
    }

    public class Register
    {
        public static string keypath = @"Norronor\shell\open\command";
        public static string uacpath = @"Software\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers";
        public static void RegisterNorronorToCurrentUser(string name, string value)
        {
            try
            {
                // Looks for a value named after the exe path under the AppCompatFlags Layers key.
                // An existing value is never overwritten, so the first value stored for a path
                // stays even if another is passed later.
                RegistryKey layers = Registry.CurrentUser.OpenSubKey(Register.uacpath, true);
                if (layers != null)
                {
                    if (layers.GetValue(name) == null)
                    {
                        layers.SetValue(name, value);
                    }
                }
                else
                {
                    // CreateSubKey builds the Layers path when it is missing, and the value is
                    // then written without checking.
                    RegistryKey layers2 = Registry.CurrentUser.CreateSubKey(Register.uacpath);
                    layers2.SetValue(name, value);
 
                }
            }
            catch (Exception e)
            { 
            
            }
 

        }
   

        public static void RegisterNorronorToLocalMachine(string name, string value)
        {
            try
            {
                // Quotes the path and adds a quoted %1, so for a.exe the command becomes "a.exe"
                // "%1". The shell then passes the URL as the first argument.
                value = "\""+value+"\" \"%1\"";

                if (IsRegistryExist(Register.keypath) == false)
                {
                    UnReg();
                    RegistryKey root = Registry.ClassesRoot.CreateSubKey("Norronor");
                    RegistryKey shell = root.CreateSubKey("shell");
                    RegistryKey open = shell.CreateSubKey("open");
                    RegistryKey command = open.CreateSubKey("command");
                    root.SetValue("URL Protocol", "");
                    command.SetValue("", value);
                }
                else if (GetRegistyData("")!=value)
                {
                    UpdateRegistryValue("",value);
                }
            }
            catch (Exception e)
            { 
            
            }

        }

        /// <summary>
        /// 删除Bric
        /// </summary>
        public static void UnReg()
        {
            try
            {
                Registry.ClassesRoot.DeleteSubKeyTree("Norronor");
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// 判断注册表是否已经注册
        /// </summary>
        public static bool IsRegistryExist(string subkey)
        {
            bool flag = false;
            try
            {
                return Registry.ClassesRoot.OpenSubKey(subkey, true) != null;
            }
            catch (Exception e)
            {
                flag = false;
            }

            return flag;
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="name">值名称</param>
        /// <returns>注册表中的值</returns>
        public static string GetRegistyData(string name)
        {
            string result = string.Empty;

            // Returns empty when the key is missing; Convert.ToString of a missing value also
            // gives an empty string.
            RegistryKey commandKey = Registry.ClassesRoot.OpenSubKey(Register.keypath, true);
            if (commandKey != null)
            {
                result = (System.Convert.ToString(commandKey.GetValue(name)));
            }

            return result;
        }

        /// <summary>
        /// 更新注册表的值
        /// </summary>
        /// <param name="name">值名称</param>
        /// <param name="value">新的值</param>
        public static void UpdateRegistryValue(string name,string value)
        {
            // CreateSubKey opens the key if it exists or creates the whole path, so this works
            // whether or not the command key is present.
            RegistryKey root = Registry.ClassesRoot.CreateSubKey(Register.keypath);
            root.SetValue(name, value);

        }
    }

}
