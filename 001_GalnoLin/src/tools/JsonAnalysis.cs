using System.Collections.Generic;
using Newtonsoft.Json;

namespace GalnoLin.tools
{
    public static class JsonAnalysis
    {
        /// <summary>
        /// The login's privilegeJson, {"industry name or id": true/false, ...}: true for the
        /// industries the user may view, false for those shown as headers only.
        /// </summary>
        public static Dictionary<string, bool> ParseIndustryPermission(string json)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, bool>>(json);
        }
    }
}
