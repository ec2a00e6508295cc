/*
 * Defines the shared entry point for commands that take a language type plus two arguments and
 * work on a module's language files. main reads the module name from the MODULE_NAME environment
 * variable, parses the arguments, and turns the a, b and i flags into a LanguageType. It then
 * hands that type and both arguments to the virtual execute, which subclasses override.
 * createLanguageFile reads mModuleName, so it gives a useful result only after main has set that
 * field.
 */
using System;
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.SourceTemplate;
using ZendeNo.ExtoolsD.Language;

namespace cubson
{
    abstract class AbstractLangCommand : CubsonCommand
    {
        #region Overridable Methods

        /// <summary>
        /// Each letter is a separate boolean flag: a selects the admin catalog, b the block catalog
        /// and i the module info catalog.
        /// </summary>
        protected override string getBoolFlagParams()
        {
            return "abi";
        }

        /// <summary>
        /// The minimum and maximum are both 2, so the command accepts exactly two arguments, which
        /// reach execute as type and name.
        /// </summary>
        protected override int getMinArgCount()
        {
            return 2;
        }

        protected override int getMaxArgCount()
        {
            return 2;
        }

        #endregion

        #region Constructor

        public AbstractLangCommand() : base()
        {
            mModuleName = null;
        }

        #endregion

        #region Overriden Methods

        public override bool main(string[] args)
        {
            // Read before argument parsing, but only checked after it, so a bad argument list
            // shows help even when MODULE_NAME is unset.
            mModuleName = System.Environment.GetEnvironmentVariable("MODULE_NAME");

            LanguageType langType = LanguageType.Main;

            if(!parseArguments(args))
            {
                Help();
                return false;
            }

            if (mModuleName == null)
            {
                mLog.Add(new CommandErrorMessage(CubStrings.NeedModuleNameVariable));
                return false;
            }

            //
            // flags
            //
            if (isBoolFlag("a"))
            {
                // The else-if chain sets the precedence when several flags are given: a beats b,
                // and b beats i. For example, -b -i yields Block.
                langType = LanguageType.Admin;
            }
            else if (isBoolFlag("b"))
            {
                langType = LanguageType.Block;
            }
            else if (isBoolFlag("i"))
            {
                langType = LanguageType.Modinfo;
            }
            else
            {
                langType = LanguageType.Main;
            }

            execute(langType, mArgs[0], mArgs[1]);
            
            return true;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Empty by default, so a subclass that does not override it makes main succeed without
        /// doing anything.
        /// </summary>
        protected virtual void execute(LanguageType langType, string type, string name)
        {
        }

        #endregion

        #region Widgets

        /// <summary>
        /// Maps each language type to its file class, built from the module name and the given
        /// language. There is no default case, so an enum value not listed here returns null.
        /// </summary>
        protected XoopsLanguageFile createLanguageFile(LanguageType langType, string lang)
        {
            XoopsLanguageFile langFile = null;

            switch(langType)
            {
                case LanguageType.Main:
                    langFile = new XoopsMainLanguageFile(mModuleName, lang);
                    break;

                case LanguageType.Admin:
                    langFile = new XoopsAdminLanguageFile(mModuleName, lang);
                    break;

                case LanguageType.Modinfo:
                    langFile = new XoopsModinfoLanguageFile(mModuleName, lang);
                    break;

                case LanguageType.Block:
                    langFile = new XoopsBlockLanguageFile(mModuleName, lang);
                    break;
            }

            return langFile;
        }


        #endregion
    }
    
}
