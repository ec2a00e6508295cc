/*
 * Checks a development setup in stages, and each stage logs either an OK report or a FAIL error.
 * IsPrecondition first requires the root path from MyCUI. RunCommand then looks for mainfile.php
 * under that root, parses XOOPS_DB_PREFIX out of it, and lists tables through MySQLParser. A
 * failing stage returns at once, so later checks run only after the earlier ones have passed.
 */
using System;
using System.IO;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.CUIFramework;
using ZendeNo.ExtoolsD.Object;

namespace cubson.Command
{
   /// <summary>
   /// セットアップ確認コマンド
   /// </summary>
   public class CheckSetupCommand : CUICommand
   {
      public CheckSetupCommand()
         : base()
      {
         this.Name = "CheckSetup";
         this.Version = "1.0.0";
      }
      /// <summary>
      /// A missing root path is logged as an error and stops the run before RunCommand.
      /// </summary>
      public override bool IsPrecondition() {
         if (((MyCUI)mCui).HasXoopsRootPath() == false) {
            mLogger.AddError("XOOPS_ROOT_PATH ... [FAIL]");
            return false;
         }
         return true;
      }
		protected override bool EnableRunCommand() { return true; }
		protected override void RunCommand() {
			//main file の探査
			mLogger.AddReport("XOOPS_ROOT_PATH ... [OK]");
			// The path is joined with a forward slash onto the configured root, so a root of
			// /var/www becomes /var/www/mainfile.php.
			if (File.Exists(((MyCUI)mCui).XoopsRootPath + "/mainfile.php") == false) {
				mLogger.AddError("Looking at mainfile.php ... [FAIL]");
				return;
			} else {
				mLogger.AddReport("Looking at mainfile.php ... [OK]");
			}

			//ファイルを解析してテーブル名がわかるかみる
			string prefix = XoopsUtils.ParseMainFile( ((MyCUI)mCui).XoopsRootPath + "/mainfile.php", "XOOPS_DB_PREFIX" );
			if (prefix == null) {
				mLogger.AddError("Parsing mainfile.php ... [FAIL]");
				return;
			} else {
				mLogger.AddReport("Parsing mainfile.php ... [OK]");
			}
			
			//mysqlコマンドを試す
			MySQLParser.GetTables("xcube", mLogger);
			// GetTables gives no result to test here; it reports problems into the same logger,
			// and IsError is read after the call.
			if (mLogger.IsError) {
				mLogger.AddError("Accessing the database ... [FAIL]");
				return;
			} else {
				mLogger.AddReport("Accessing the database ... [OK]");
			}
			mLogger.AddReport("All checks are green. Enjoy development!");
		}
		protected override string[] GetHelp()
      {
         string[] result = new string[]
          {
             CubStrings.CheckSetup_Headline , "", 
             "check-setup" , " ", "Notes:",
             CubStrings.NeedODBC
          };

         return result;
      }
   }
}
