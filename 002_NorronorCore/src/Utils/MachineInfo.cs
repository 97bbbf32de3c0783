/*
 * Reads hardware and system identifiers on Windows, mostly through WMI classes such as
 * Win32_Processor, Win32_DiskDrive and Win32_NetworkAdapter, and can turn a value into an
 * MD5-based id. The methods are independent of each other, except that CreateMD5UniqueID() feeds
 * GetNetworkMacAddress into the string overload and GetTotalPhysicalMemory formats its byte count
 * through ToGB. Error handling differs by method: some catch everything and return an empty string
 * or "unknow", while others let WMI or null-reference exceptions reach the caller. All methods but
 * GethostName are static.
 */
using System;
using System.Text;
using System.Net; 
using System.Net.NetworkInformation;
using System.Management;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Linq;

namespace Norronor.Core.Utils
{
    public class MachineInfo
    {
        /// <summary>
        /// 获取本机计算机名
        /// </summary>
        /// <returns>本机计算机名</returns>
        public string GethostName()
        {
            // Dns.GetHostName gives the local machine's host name. This is the only instance
            // method, yet it uses no instance state.
            string hostName = Dns.GetHostName();   //获取本机名
            return hostName;
        }

        /// <summary>
        /// 获取CPU序列号
        /// </summary>
        /// <returns>string</returns>
        public static string GetCPUSerialNumber()
        {
            // Takes ProcessorId from the first processor only. With no processors the result stays
            // empty, and a null ProcessorId throws NullReferenceException.
            string cpuInfo = string.Empty;                             //cpu序列号  
            System.Management.ManagementClass mc = new ManagementClass("Win32_Processor");
            System.Management.ManagementObjectCollection moc = mc.GetInstances();
            foreach (System.Management.ManagementObject mo in moc)
            {
                cpuInfo = mo.Properties["ProcessorId"].Value.ToString();
                break;
            }
            mc.Dispose();
            moc.Dispose();
            return cpuInfo;
        }


        /// <summary>
        /// 获取硬盘序列号
        /// </summary>
        public static string GetDiskSerialNumber()
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher();
            // Only PNPDeviceID and Signature are requested, and only the first drive enumerated is
            // read.
            searcher.Query = new SelectQuery("Win32_DiskDrive", "", new string[] { "PNPDeviceID", "Signature" });
            ManagementObjectCollection disks = searcher.Get();
            ManagementObjectCollection.ManagementObjectEnumerator enumerator = disks.GetEnumerator();  //序列
            enumerator.MoveNext();
            ManagementBaseObject disk = enumerator.Current;
            // Signature is read as "signature"; WMI property names are case-insensitive. It can be
            // null on some disks, which gives an empty string here.
            string diskID = Convert.ToString(disk.Properties["signature"].Value).Trim();
            return diskID;
        }

        /// <summary>
        /// 获取Mac地址
        /// </summary>
        public static string GetMacAddress()
        {
            // Stays a single space when no adapter reports a MAC address.
            string macAddress = " ";
            using (ManagementClass cimobject2 = new ManagementClass("Win32_NetworkAdapterConfiguration"))
            {
                ManagementObjectCollection moc2 = cimobject2.GetInstances();
                // The loop keeps overwriting, so the result is the last adapter in enumeration
                // order. Adapters without a MAC return a null MacAddress and are skipped.
                foreach (ManagementObject mo in moc2)
                {
                    if (mo["MacAddress"] != null)
                        macAddress = mo["MacAddress"].ToString();
                    mo.Dispose();
                }
            }

            return macAddress.ToString();
        }

        /// <summary>
        /// 通过网络接口获取Mac地址
        /// </summary>
        /// <returns></returns>
        public static string GetMacByNetworkInterface()
        {
            // Collects the physical address of every interface in the order
            // GetAllNetworkInterfaces returns them and returns the first, whatever kind of
            // interface that is. PhysicalAddress.ToString gives hex digits without separators,
            // unlike the colon-separated form that WMI's MACAddress uses. With no interfaces the
            // result is null.
            List<string> macs = new List<string>();

            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface adater in interfaces)
            {
                macs.Add(adater.GetPhysicalAddress().ToString());
                
            }
            if (macs == null || macs.Count < 1)
            { return null; }
            return macs[0];
        }


        /// <summary>  
        /// 硬盘型号  
        /// </summary>  
        /// <returns></returns>  
        public static string DiskModel()
        {
            // Keeps the Model of the last drive enumerated. Any exception, including one from a
            // null Model, yields "unknow"; with no drives the result stays empty.
            string strModel = "";
            ManagementClass MClass = null;
            ManagementObjectCollection MOC = null;
            try
            {
                //获取WMI对象,得到硬盘物理信息
                MClass = new ManagementClass("Win32_DiskDrive");
                MOC = MClass.GetInstances();
                foreach (ManagementObject MO in MOC)
                {
                    strModel = MO.Properties["Model"].Value.ToString();
                }
            }
            catch (Exception)
            {
                strModel = "unknow";
            }
            finally
            {
                MOC = null;
                MClass = null;
            }
            return strModel;
        }


        /// <summary>  
        /// CPU序列  
        /// </summary>  
        /// <returns></returns>  
        public static string getCpu()
        {
            // Runs the same lookup as GetCPUSerialNumber, since WMI class and property names are
            // case-insensitive, but returns null instead of an empty string when no processor is
            // found.
            string strCpu = null;
            ManagementClass myCpu = new ManagementClass("win32_Processor");
            ManagementObjectCollection myCpuConnection = myCpu.GetInstances();
            foreach (ManagementObject myObject in myCpuConnection)
            {
                strCpu = myObject.Properties["Processorid"].Value.ToString();
                break;
            }
            return strCpu;
        }

        /// <summary>
        /// 获取硬盘卷标号
        /// </summary>
        public static string GetDiskVolumeSerialNumber()
        {
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            // Binds to logical disk D: only. Get() throws when that disk does not exist, and a
            // null VolumeSerialNumber throws on ToString.
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"d:\"");
            disk.Get();
            return disk.GetPropertyValue("VolumeSerialNumber").ToString();
        }


        /// <summary>
        /// 获取MAC
        /// </summary>
        /// <returns></returns>
        public static string GetNetworkMacAddress()
        {
            String strMAC = String.Empty;
            try
            {
                // The WHERE clause drops adapters that have no MAC or whose Manufacturer is
                // 'Microsoft'. The loop keeps the address of the last adapter that remains.
                ManagementObjectSearcher query = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter WHERE ((MACAddress Is Not NULL) AND (Manufacturer <> 'Microsoft'))");
                ManagementObjectCollection queryCollection = query.Get();
                foreach (ManagementObject mo in queryCollection)
                {
                    strMAC = mo["MACAddress"].ToString();
                }
            }
            catch (Exception)
            {
                // A failed query gives String.Empty, which CreateMD5UniqueID() then returns
                // unhashed.
                strMAC = String.Empty;
            }
            return strMAC;
        }
        /// <summary>
        /// 获取md5唯一标识
        /// </summary>
        /// <returns></returns>
        public static string CreateMD5UniqueID()
        {
            return CreateMD5UniqueID(GetNetworkMacAddress());
        }
        public static string GetDiskDrivePNPDeviceID()
        {
            string pnp = "";
            try
            {
                ManagementObjectSearcher mos = new ManagementObjectSearcher("Select * from Win32_DiskDrive");
                ManagementObjectCollection moc = mos.Get();
                // Only the first drive is used; a failing query or a null PNPDeviceID gives an
                // empty string.
                foreach (ManagementObject mo in moc)
                {
                    pnp = mo.Properties["PNPDeviceID"].Value.ToString();
                    break;
                }
            }
            catch
            {
                pnp = "";
            }
            return pnp;
        }

        /// <summary>  
        /// 生成md5唯一id  
        /// </summary>  
        /// <param name="id"></param>  
        /// <returns></returns>  
        public static string CreateMD5UniqueID(string id)
        {
            // Null or empty input comes back unchanged, so the result is not always a hash.
            // Otherwise the string is encoded with Encoding.Default, which follows the runtime and
            // system settings, hashed to 16 bytes and Base64-encoded. Sixteen bytes always give 24
            // characters ending in two padding '=' characters.
            if (!string.IsNullOrEmpty(id))
            {
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] buff = md5.ComputeHash(Encoding.Default.GetBytes(id));
                id = Convert.ToBase64String(buff);
            }
            return id;
        }

        public static string GetSystemVersion()
        {
            // Takes the first Caption reported by Win32_OperatingSystem, or "Unknown" when there
            // is none; query errors are not caught.
            var name = (from x in new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem").Get().Cast<ManagementObject>()
                        select x.GetPropertyValue("Caption")).FirstOrDefault();
            return name != null ? name.ToString() : "Unknown";
        }

        /// <summary>
        /// 获取计算机内存
        /// </summary>
        /// <returns></returns>
        public static string GetTotalPhysicalMemory()
        {
            string strModel;
            try
            {
                strModel = "";
                ManagementClass mClass = new ManagementClass("Win32_ComputerSystem");
                ManagementObjectCollection moc = mClass.GetInstances();
                foreach (ManagementObject mo in moc)
                {
                    strModel = mo["TotalPhysicalMemory"].ToString();
                }
                moc = null;
                mClass = null;
                strModel = MachineInfo.ToGB(Convert.ToDouble(strModel), 1024).ToString();
            }
            catch
            {
                strModel = "unknow";

            }
            return strModel;
        }

        /// <summary>
        /// 容量大小的单位换算
        /// </summary>
        /// <param name="size"></param>
        /// <param name="mod"></param>
        /// <returns></returns>
        public static string ToGB(double size, double mod)
        {
            // Divides by mod while size is at least mod, picks the unit by the number of
            // divisions, then rounds to a whole number with banker's rounding. For example, 1536
            // with mod 1024 gives 1.5, which rounds to 2, so the result is "2KB"; 2560 gives 2.5,
            // which also rounds to "2KB". mod must be greater than 1, or the loop never ends. Six
            // or more divisions index past "PB" and throw IndexOutOfRangeException.
            string[] units = new string[] { "B", "KB", "MB", "GB", "TB", "PB" };
            //Byte单位 
            int i = 0;
            while (size >= mod)
            {
                size /= mod;
                i++;
            }
            return Math.Round(size) + units[i];
        }
    }
}
