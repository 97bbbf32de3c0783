/*
 * Logs a user in against the remote service using machine identifiers. The last login is kept in
 * cache/userInfo.dat as JSON, with the password DES-encrypted. Login stores the MAC address in
 * Cache.Tag["Mac"], which Logout and the feedback export read, so Login must run before either.
 * GetUserCache reverses SaveUserInfoToCache: it decrypts the stored password, and it falls back to
 * an empty cache object when the file is missing, empty or not valid JSON.
 */
using System.IO;
using Norronor.Core.DataSync;
using Norronor.Core.DataSync.PullUpdates;
using Norronor.Core.Entity.Persistence;
using Norronor.Core.Entity.Transfer;
using Norronor.Core.Exceptions;
using Norronor.Core.Remote;
using Norronor.Core.Storage;
using Norronor.Core.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Norronor.Core.Service
{
    public class LoginService
    {

        public NorronorUserCache GetUserCache()
        {
            NorronorUserCache user = new NorronorUserCache();
            if (File.Exists(@"cache/userInfo.dat"))
            {
                using (FileStream fs = new FileStream(@"cache/userInfo.dat", FileMode.Open, FileAccess.Read))
                using (StreamReader reader = new StreamReader(fs))
                {
                    try
                    {
                        user = JsonConvert.DeserializeObject<NorronorUserCache>(reader.ReadToEnd()) ?? user;
                        // A saved password is kept DES-encrypted, as the client keeps its own.
                        if (user.LoingPassword != null) user.LoingPassword = Encrypt.DecryptDES(user.LoingPassword);
                    }
                    catch (JsonException)
                    {
                    }
                }
            }

            return user;
        }

        public NorronorUser Login(string useranme, string password)
        {
            string macAddress = MachineInfo.GetMacByNetworkInterface();
            Cache.Tag["Mac"] = macAddress;

            // mac64 comes from CreateMD5UniqueID called without an argument, while cpu64 hashes
            // the disk drive PNP device ID.
            string mac64 = MachineInfo.CreateMD5UniqueID();

            string machineUid32 = MachineInfo.GetDiskDrivePNPDeviceID();
            string cpu64 = MachineInfo.CreateMD5UniqueID(machineUid32);
           
            return RemoteProxy.Login(useranme, password, macAddress, mac64, cpu64);
        }

        public void SaveUserInfoToCache(NorronorUserCache user, bool IsSavePassword)
        {
            // This clears the password on the caller's object as well, not only in the file.
            if(!IsSavePassword) user.LoingPassword = null;
            // FileMode.Create replaces the whole file; the cache folder must already exist. The
            // password is written encrypted; the passed object keeps it as given.
            JObject json = JObject.FromObject(user);
            if (user.LoingPassword != null) json["LoingPassword"] = Encrypt.EncryptDES(user.LoingPassword);
            using (FileStream fs = new FileStream(@"cache/userInfo.dat", FileMode.Create, FileAccess.Write))
            using (StreamWriter writer = new StreamWriter(fs))
            {
                writer.Write(json.ToString(Formatting.None));
            }
        }

        /// <summary>
        /// If Login has not run in this process, the "Mac" lookup throws KeyNotFoundException.
        /// </summary>
        public string Logout(string account)
        {
            return RemoteProxy.Logout(account, Cache.Tag["Mac"]);
        }
    }
}
