/*
 * Provides static helpers shared by the command-line tool. GetDataModel loads a table's data model
 * from the module's .cbs.xml mapping file. When that parse yields nothing, it falls back to
 * parsing the table through MySQLParser with the database prefix taken from mainfile.php.
 * GetFileNameFromPath returns the last segment of a path.
 */
using System;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Object;


namespace cubson
{
    class CubsonUtils
    {
        public static DatabaseDataModel GetDataModel(string xoopsRootPath, string dirname, string name, Logger logger)
        {
            // For example, root /var/www, dirname news and name story give
            // /var/www/modules/news/.xml/data/story.cbs.xml.
            string path = string.Format("{0}/modules/{1}/.xml/data/{2}.cbs.xml", xoopsRootPath, dirname, name);
            XMLMappingParser parser = new XMLMappingParser(path);
            logger.PushMode(LoggerMode.INVISIBLE_ERROR);
            DatabaseDataModel ret = parser.Parse(logger);
            logger.PopMode();

            // The mapping lies in the module's folder, so its table belongs to that module.
            if (ret != null)
            {
                ret.Namespace = dirname;
            }

            // failed reading archive. try parsing sql insted of that.
            if (ret == null)
            {
                string xoopsDbPrefix = null;
                try
                {
                    xoopsDbPrefix = XoopsUtils.ParseMainFile(xoopsRootPath + "/mainfile.php", "XOOPS_DB_PREFIX");
                }
                catch (Exception ex)
                {
                    // With a logger, a failure to read the prefix is logged and leaves the prefix
                    // null, so the method returns null below. Without a logger, the exception
                    // propagates instead.
                    if (logger != null)
                    {
                        logger.AddError(ex.Message);
                    }
                    else
                    {
                        throw ex;
                    }
                }

                if (xoopsDbPrefix == null)
                {
                    return null; 
                }

                MySQLParser mysqlParser = new MySQLParser(xoopsDbPrefix, dirname, name);
                // A model built by this fallback does not get its Namespace set to dirname, unlike
                // one read from the mapping file.
                ret = mysqlParser.Parse(logger);
            }

            return ret;
        }

        /// <summary>
        /// Splits on both slash and backslash, so mixed separators work: "a/b\\c.php" gives
        /// "c.php". A path ending in a separator gives an empty string.
        /// </summary>
        public static string GetFileNameFromPath(string filePath)
        {
            char[] delimiters = new char[] { '\\', '/'};
            string[] pathLayers = filePath.Split(delimiters);
            if (pathLayers.Length > 0)
            {
                return pathLayers[pathLayers.Length - 1];
            }
            else
            {
                throw new Exception("A filepath value is missing.");
            }
        }
    }
}
