namespace CYRINO.GlobalUtilities
{
    //System.Xml, for XMLDocument
    using System.Xml;

    /// <summary>
    /// Holds the connection settings in static fields, so the whole process shares one set and
    /// every caller sees the values most recently set or loaded.
    /// </summary>
    public class DBString
    {
        /// <summary>
        /// Gets or sets the SQL Server name.
        /// </summary>
        /// <value>The SQL server name.</value>
        static public string SQLServerName { get { return _SQLServerName; } set { _SQLServerName = value; } }
        private static string _SQLServerName = "";


        /// <summary>
        /// Gets or sets the name of the SQL database.
        /// </summary>
        /// <value>The name of the SQL database.</value>
        static public string SQLDatabaseName { get { return _SQLDatabaseName; } set { _SQLDatabaseName = value; } }
        private static string _SQLDatabaseName = "";


        /// <summary>
        /// Gets or sets the name of the SQL user.
        /// </summary>
        /// <value>The name of the SQL user.</value>
        static public string SQLUserName { get { return _SQLUserName; } set { _SQLUserName = value; } }
        private static string _SQLUserName = "";


        /// <summary>
        /// Gets or sets the SQL pass word.
        /// </summary>
        /// <value>The SQL pass word.</value>
        static public string SQLPassword { get { return _SQLPassWord; } set { _SQLPassWord = value; } }
        private static string _SQLPassWord = "";


        static public bool IsWinAuthenticate { get { return _IsWinAuthenticate; } set { _IsWinAuthenticate = value; } }
        private static bool _IsWinAuthenticate = false;

        /// <summary>
        /// Gets the SQL server connection.
        /// </summary>
        /// <returns></returns>
        static public string ConnectionString()
        {
            string conn = "";
            // Windows authentication leaves the user name and password out entirely. Otherwise
            // both are appended as stored, so empty values yield "User ID=;Password=".
            if (_IsWinAuthenticate)
                conn = "Data Source=" + _SQLServerName + ";Initial Catalog=" + _SQLDatabaseName +
                    ";Integrated Security=SSPI";
            else
                conn = "Data Source=" + _SQLServerName + ";Initial Catalog=" + _SQLDatabaseName + ";" +
    						"User ID=" + _SQLUserName + ";" + "Password=" + _SQLPassWord;

            return conn;
        }

        /// <summary>
        /// Loads the paramters from config files.
        /// </summary>
        /// <param name="strConfigFile">The config file path.</param>
        static public void LoadConfig(string strConfigFile)
        {
            // Settings are read by position: the document's second child node (index 1, after the
            // XML declaration), then its second child, then that node's first five children in the
            // order server, database, user, password, Windows flag. Each must carry a "value"
            // attribute. An added comment node or a reordered element shifts the indexes, and a
            // missing node or attribute throws NullReferenceException.
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            xmlDoc.XmlResolver = null;
            //load data from xml file.
            xmlDoc.Load(strConfigFile);

            //get values
            SQLServerName = xmlDoc.ChildNodes[1].ChildNodes[1].ChildNodes[0].Attributes["value"].Value;
            SQLDatabaseName = xmlDoc.ChildNodes[1].ChildNodes[1].ChildNodes[1].Attributes["value"].Value;
            SQLUserName = xmlDoc.ChildNodes[1].ChildNodes[1].ChildNodes[2].Attributes["value"].Value;
            SQLPassword = xmlDoc.ChildNodes[1].ChildNodes[1].ChildNodes[3].Attributes["value"].Value;
            // Convert.ToBoolean accepts only "True" or "False", ignoring case, and throws
            // FormatException otherwise. The four settings above have already been replaced by
            // then.
            IsWinAuthenticate = System.Convert.ToBoolean(xmlDoc.ChildNodes[1].ChildNodes[1].ChildNodes[4].Attributes["value"].Value);
            xmlDoc = null;
        }
    }
}
