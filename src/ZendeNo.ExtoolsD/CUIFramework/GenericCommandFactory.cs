/*
 * Turns a command name into an ICommand by reflection. Names with a dot are rejected and hyphens
 * are dropped. The rest is passed through XoopsUtils.Ucfirst and put after the namespace given to
 * the constructor. That type is then looked up and created with its parameterless constructor. The
 * result is null when the name ends up empty or no type matches.
 */
using System;

namespace ZendeNo.ExtoolsD.CUIFramework
{
    public class GenericCommandFactory : ICommandFactory
    {
        private string mSpacename = "";

        public GenericCommandFactory(string spacename)
        {
            mSpacename = spacename;
        }

        public ICommand CreateInstance(string command_name)
        {
            // With a dot, the name could point into a deeper namespace under mSpacename, so such
            // names give null instead.
            if (command_name.Contains(".") == true)
            {
                return null;
            }
            // "--help" becomes "help", and a name made only of hyphens ends up empty and gives
            // null below.
            command_name = command_name.Replace("-", "");

            if (command_name.Length == 0)
            {
                return null;
            }
            string classname = mSpacename + "." + XoopsUtils.Ucfirst(command_name);
            Console.WriteLine(classname);
            Type type = null;
            try
            {
            // Given a plain name, Type.GetType looks only in the calling assembly and the core
            // library, and returns null when nothing matches.
            type = Type.GetType(classname);
            }
            catch(System.TypeLoadException)
            {
                return null;
            }

            if (type == null)
            {
                Console.WriteLine("HOGE");
                return null;
            }

            // The type needs a public parameterless constructor and must implement ICommand,
            // otherwise this line throws.
            ICommand instance = (ICommand) System.Activator.CreateInstance(type);

            return instance;
        }
    }
}
