namespace GalnoLin.Common
{
    /// <summary>
    /// The user's industry permissions, as the industry tree decides them.
    /// </summary>
    public class Permissions
    {
        private static Permissions g_inst = new Permissions();

        public static Permissions GetDefaultInstance()
        {
            return g_inst;
        }

        /// <summary>
        /// Throws NoPermissionException unless the user may view the tables of the industry tree's
        /// root node at index.
        /// </summary>
        public void TableChecking(int index)
        {
            NorronorTreeView tree = Program.GalnoLinlicationContext.GetInstance().TREEVIEW;
            if (!tree.IsValidTableOperator(tree.Nodes[index]))
                throw new NoPermissionException();
        }
    }
}
