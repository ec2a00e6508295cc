/*
 * Sets up a throwaway XOOPS root for each test and runs commands the way the program does. The
 * constructor makes a unique folder under the temp path, writes a mainfile.php that defines the
 * prefix xoops, points XOOPS_ROOT_PATH at it, clears MODULE_NAME and makes the folder the working
 * directory. Dispose undoes these steps in reverse. Run builds a new MyCUI for each command line
 * and returns the console output it captured, and the Read helpers resolve paths under
 * modules/news. The environment variables, the working directory and the xcube database are shared
 * by the whole process, so parallel test runs are turned off for the assembly.
 */
using System;
using System.Data.Odbc;
using System.IO;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace cubson.Tests
{
    /// <summary>
    /// Each test gets its own XOOPS_ROOT_PATH holding mainfile.php, and runs jobs as the program does.
    /// </summary>
    public abstract class JobTest : IDisposable
    {
        protected readonly string Root;
        /// <summary>
        /// Saved when the test class is created, and restored in Dispose so that Root is no longer
        /// the working directory when it is deleted.
        /// </summary>
        private readonly string mWorkingFolder = Directory.GetCurrentDirectory();

        protected JobTest()
        {
            Root = Path.Combine(Path.GetTempPath(), "cubson-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            // With the prefix xoops, module news's tables are named like xoops_news_item.
            File.WriteAllText(Path.Combine(Root, "mainfile.php"), "<?php\ndefine('XOOPS_DB_PREFIX', 'xoops');\n");
            Environment.SetEnvironmentVariable("XOOPS_ROOT_PATH", Root);
            // Cleared so that a value left in the process does not choose a module; Dispose clears
            // it again because commands run in a test may set it.
            Environment.SetEnvironmentVariable("MODULE_NAME", null);
            Directory.SetCurrentDirectory(Root);
        }

        /// <summary>Runs one command line through MyCUI and returns what it printed.</summary>
        protected string Run(params string[] args)
        {
            return Capture(() => new MyCUI().Run(args));
        }

        /// <summary>
        /// Console.Out is restored in finally, so a command that throws does not leave later output
        /// going into this writer.
        /// </summary>
        protected string Capture(Action action)
        {
            TextWriter old = Console.Out;
            StringWriter sw = new StringWriter();
            Console.SetOut(sw);
            try {
                action();
            } finally {
                Console.SetOut(old);
            }
            return sw.ToString();
        }

        /// <summary>Runs SQL in the xcube database through the DSN the program uses.</summary>
        protected static void Sql(string sql)
        {
            using (OdbcConnection connection = new OdbcConnection("DSN=xcube")) {
                connection.Open();
                new OdbcCommand(sql, connection).ExecuteNonQuery();
            }
        }

        /// <summary>Module news's tables xoops_news_item and xoops_news_category, made anew.</summary>
        protected static void CreateNewsTables()
        {
            // Both tables are dropped in one statement and recreated, so every test starts from
            // these columns even after another test altered them.
            Sql("DROP TABLE IF EXISTS xoops_news_item, xoops_news_category");
            Sql("CREATE TABLE xoops_news_item (item_id int primary key, title varchar(128) NOT NULL, body text, summary varchar(64), category_id int NOT NULL)");
            Sql("CREATE TABLE xoops_news_category (category_id int primary key, name varchar(64) NOT NULL)");
        }

        protected string ModulePath(string rel)
        {
            return Path.Combine(Root, "modules", "news", rel);
        }

        protected string Read(string rel)
        {
            return File.ReadAllText(ModulePath(rel));
        }

        protected string ReadEucJp(string rel)
        {
            return File.ReadAllText(ModulePath(rel), Encoding.GetEncoding("EUC-JP"));
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(mWorkingFolder);
            Environment.SetEnvironmentVariable("MODULE_NAME", null);
            Directory.Delete(Root, true);
        }
    }
}
