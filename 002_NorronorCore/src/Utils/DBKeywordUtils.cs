namespace Norronor.Core.Utils
{
    /// <summary>
    /// Column names of the local SQLite tables: headers are stored under an encoded name that SQL
    /// accepts unquoted.
    /// </summary>
    public static class DBKeywordUtils
    {
        /// <summary>
        /// The two arrays are parallel: character i is stored as token i, so the order and length
        /// must stay matched. "'" appears twice, so its second entry never matches anything.
        /// </summary>
        private static string[] specialCharacters = { "-","%","/","'","\"","(",")","&","[","]","~","\\","*","<",">","=","^","#",".","+",":","!","·","$","|",",","?",";","\'","{","}" };
        private static string[] specialCharacterTokens = { "__A__", "__B__", "__C__", "__D__", "__E__", "__F__", "__G__", "__H__", "__I__", "__J__", "__K__", "__L__", "__M__", "__N__", "__O__", "__P__", "__Q__", "__R__", "__S__", "__T__", "__U__", "__V__", "__W__", "__X__", "__Y__", "__Z__", "__AA__", "__AB__", "__AC__", "__AD__", "__AE__" };

        /// <summary>
        /// Turns a free-form header into an unquoted SQL column name. A leading digit gets "num_"
        /// and each listed character becomes its token, for example "1-a" becomes "num_1__A__a".
        /// Calling it on a null name throws.
        /// </summary>
        public static string Normalize(string name)
        {
            string c = name;

            // Checks name, not c, so only the original leading character decides the prefix.
            if(name != string.Empty && name[0] >= '0' && name[0] <= '9')
            {
                c = "num_" + name;
            }

            for (int i = 0; i < specialCharacters.Length; i++)
            {
                if (c.Contains(specialCharacters[i]))
                    c = c.Replace(specialCharacters[i], specialCharacterTokens[i]);
            }

            return c;
        }

        /// <summary>
        /// Reverses Normalize. A name that really starts with "num_" or already
        /// contains a token will not round-trip.
        /// </summary>
        public static string UnNormalize(string name)
        {
            string c = string.Empty;
            c = name;

            // A name of exactly "num_" is left as is, because the length must exceed 4.
            if(!string.IsNullOrEmpty(name) && name.Length > 4 && name.Substring(0, 4).Equals("num_"))
            {
                c = name.Substring(4);
            }

            // Decoding runs in array order, so "__A__" is replaced before "__AA__". A name holding
            // "__AA__" comes back as "-A__" instead of "{".
            for (int i = 0; i < specialCharacterTokens.Length; i++)
            {
                if (c.Contains(specialCharacterTokens[i]))
                    c = c.Replace(specialCharacterTokens[i], specialCharacters[i]);
            }

            return c;
        }
    }
}
