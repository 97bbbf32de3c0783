/*
 * Process-wide string-to-string store held in one static dictionary. Login writes the "Mac" entry
 * here for later service calls.
 */
using System.Collections.Generic;

namespace Norronor.Core.Storage
{
	internal class Cache
	{
	    private static readonly Dictionary<string, string> _tag = new Dictionary<string, string>();

	    public static Dictionary<string, string> Tag
	    {
	        get { return Cache._tag; }
	    }
	}
}
