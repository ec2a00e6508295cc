/*
 * Updates an IDE profile file from the XOOPS setup: main parses exactly two arguments, the IDE
 * type and the profile file name, then builds a manager for that type, loads it and saves it. The
 * -r flag puts the manager in root mode; without it, the manager gets its module name from
 * MODULE_NAME.
 */
using ZendeNo.ExtoolsD;
using System;


namespace cubson
{
    class UpdateProfileCommand : CubsonCommand
    {
        protected override int getMinArgCount()
        {
            return 2;
        }

        protected override int getMaxArgCount()
        {
            return 2;
        }

        protected override string getBoolFlagParams()
        {
            return "r";
        }

        public UpdateProfileCommand(){
        }

        public override bool main(string[] args)
        {
            if (args.Length == 0 || !parseArguments(args))
            {
                Help();
                return false;
            }
			
			// mXoopsRootPath was set by run before main was called, so the manager receives the
			// root path that run already checked.
			UpdateProfile.AbstractProfileManager manager = createManager(mArgs[0], mArgs[1]);

			if ( manager == null )
            {
                Help();
                return false;
            }

            if (isBoolFlag("r"))
            {
				manager.RootMode = true;
			} else {
				manager.setModuleName(getModuleNameConfig());
			}
			
			// A failed Load is logged and returns false before Save is reached, and run then
			// prints the error.
			try {
				manager.Load();
			} catch (Exception e) {
				mLog.AddError(e.Message);
				return false;
			}

            manager.Save();

            return true;
        }

        public override void Help()
        {
            System.Console.WriteLine(CubStrings.UpdateProfleDescription);
            System.Console.WriteLine("");
            System.Console.WriteLine("cubson updateprofile [-r] [ide_type] [filename]");
            System.Console.WriteLine("\t-r\t"+CubStrings.UpdateProfileOptionR);
            System.Console.WriteLine("\tide_type\t"+CubStrings.UpdateProfileArgumentIDEType);
            System.Console.WriteLine("\tfile_name\t"+CubStrings.UpdateProfileArgumentFilename);
        }

		private UpdateProfile.AbstractProfileManager createManager(String type, String profile_filename)
		{
			UpdateProfile.AbstractProfileManager manager = null;
			switch(type){
				// Both vp2003 and vp2005 use the same manager class; any other type gives null,
				// and main shows help.
				case "vp2003":
				case "vp2005":
				manager = new UpdateProfile.VSPHP2003ProfileManager(mXoopsRootPath, profile_filename);
				break;
			}
			return manager;
		}
    }
}
