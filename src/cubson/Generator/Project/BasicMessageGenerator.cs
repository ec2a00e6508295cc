/*
 * Seeds the module's main legacy message catalog with a fixed set of validation error messages and
 * one confirmation message, each in English and Japanese. The catalog is loaded through the root
 * path and dirname given to the constructor. The messages are added in memory and then saved once.
 * {0} and {1} in the texts are positional arguments; DeleteFormGenerator, for example, supplies
 * arg0 as the field's label key and arg1 as the maxlength value.
 */
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.Generator;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Legacy;
using ZendeNo.ExtoolsD.MessageCatalog;

namespace cubson.Generator.Project
{
    public class BasicMessageGenerator : IProjectGenerator
    {
        private string mXoopsRootPath;
        private string mDirname;

        public BasicMessageGenerator(string xoopsRootPath, string dirname)
        {
            mXoopsRootPath = xoopsRootPath;
            mDirname = dirname;
        }

        /// <summary>
        /// Returns an empty directory because the catalog is located from the root path and
        /// dirname, not from the batch base path.
        /// </summary>
        public string GetDirectory()
        {
            return "";
        }

        public void Generate(string basePath, Logger logger)
        {
            LegacyMessageCollection collection = null;

            // Loading runs in INVISIBLE_ERROR mode, so errors from reading a missing or new catalog
            // are dropped. PopMode must follow so later output is shown again.
            logger.PushMode(LoggerMode.INVISIBLE_ERROR);
            collection = LegacyMessageCollection.GetCollection(mXoopsRootPath, mDirname, LegacyMessageCollection.CatalogType.MAIN, logger);
            logger.PopMode();

            Message msg;

            // Ten messages go into the error type and CONFIRM_DELETE into the message type, eleven
            // in all.
            msg = collection.AddMessage("error", "REQUIRED");
            msg.AddTranslation("english", "{0} is required.");
            msg.AddTranslation("japanese", "{0}は必ず入力して下さい");

            msg = collection.AddMessage("error", "MINLENGTH");
            msg.AddTranslation("english", "Input {0} with {1} or more characters.");
            msg.AddTranslation("japanese", "{0}は半角{1}文字以上にして下さい");

            msg = collection.AddMessage("error", "MAXLENGTH");
            msg.AddTranslation("english", "Input {0} with {1} or less characters.");
            msg.AddTranslation("japanese", "{0}は半角{1}文字以内で入力して下さい");

            msg = collection.AddMessage("error", "EXTENSION");
            msg.AddTranslation("english", "Uploaded file's extension does not match any entry in the allowed list.");
            msg.AddTranslation("japanese", "アップロードされたファイルは許可された拡張子と一致しません");

            msg = collection.AddMessage("error", "INTRANGE");
            msg.AddTranslation("english", "Incorrect input on {0}.");
            msg.AddTranslation("japanese", "{0}の入力値が不正です");

            msg = collection.AddMessage("error", "MIN");
            msg.AddTranslation("english", "Input {0} with {1} or more numeric value.");
            msg.AddTranslation("japanese", "{0}は{1}以上の数値を指定して下さい");

            msg = collection.AddMessage("error", "MAX");
            msg.AddTranslation("english", "Input {0} with {1} or less numeric value.");
            msg.AddTranslation("japanese", "{0}は{1}以下の数値を指定して下さい");

            msg = collection.AddMessage("error", "OBJECTEXIST");
            msg.AddTranslation("english", "Incorrect input on {0}.");
            msg.AddTranslation("japanese", "{0}の入力値が不正です");

            msg = collection.AddMessage("error", "DBUPDATE_FAILED");
            msg.AddTranslation("english", "Failed updating database.");
            msg.AddTranslation("japanese", "データベースの更新に失敗しました");


            msg = collection.AddMessage("error", "EMAIL");
            msg.AddTranslation("english", "{0} is an incorrect email address.");
            msg.AddTranslation("japanese", "{0}は不正なメールアドレスです");

            msg = collection.AddMessage("message", "CONFIRM_DELETE");
            msg.AddTranslation("english", "Are you sure to delete?");
            msg.AddTranslation("japanese", "以下のデータを本当に削除しますか？");

            // Saving once after every addition means a failure partway through writes nothing from
            // this run.
            collection.Save(logger);
        }
    }
}
