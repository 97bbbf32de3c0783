/*
 * Forwards user feedback events to the remote proxy. ExportFeedBack reads the "Mac" entry that
 * Login stores in Cache; if Login has not run, the lookup throws.
 */
using Norronor.Core.Remote;
using Norronor.Core.Storage;

namespace Norronor.Core.Service
{
   public class FeedBackService
    {
        public void ExportFeedBack(string account, long metaId)
        {
            RemoteProxy.ExportFeedBack(account, metaId, Cache.Tag["Mac"]);
        }

        public void TreeNodeClickFeedBack(string account, long cyl_id)
        {
            RemoteProxy.TreeNodeClickFeedBack(account, 1, cyl_id);
        }
     
    }
}
