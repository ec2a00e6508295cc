/*
 * Generates a whole set of files for one table by replaying other commands through Cubson.Run in a
 * fixed order: the object first, then the filter, then the list, edit, delete and view actions,
 * templates and forms. The -a and -s switches are passed on to each step, and the wizard stops
 * early only if creating the object fails.
 */
using System;
using ZendeNo.ExtoolsD;

namespace cubson.Command {
    public class WizardCommand: CubsonStandardCommand {
        public WizardCommand() {
            this.Name = "Wizard";
            this.Version = "0.8.0";
            this.SetSwitchNames("a,s");
            this.SetMinParamNumber(1);
            this.SetMaxParamNumber(1);
        }
        protected override bool EnableRunCommand() {
            return true;
        }

        protected override void RunCommand() {
            string table = Parameters[0];

            // Starts with a space so it can be appended straight after a command name; with -a and
            // -s on table item it becomes " -a -s item".
            string options = " ";
            if (IsSwitch("a")) {
                options += "-a ";
            }
            if (IsSwitch("s")) {
                options += "-s ";
            }

            options += table;

            // Only -s is passed to makeobject; the later steps build on the object it creates, so
            // a failure here ends the wizard before any of them run.
            bool ret = IsSwitch("s")? Cubson.Run("makeobject -s " + table) : Cubson.Run("makeobject " + table);
            if (!ret) {
                mLogger.AddError("[Wizard] Could not create object: " + table);
                return;
            }

            //filter
            Cubson.Run("make-filter" + options);

            //edit, list
            Cubson.Run("make-action list" + options);
            Cubson.Run("make-template list" + options);
            Cubson.Run("make-form-xml edit" + options);
            // The form commands take the form name table_edit instead of the shared options
            // string, so -a has to be added by hand here.
            if (IsSwitch("a")) {
                Cubson.Run("make-form -a -l -u " + table + "_edit");
            } else {
                Cubson.Run("make-form -l -u " + table + "_edit");
            }
            Cubson.Run("makeaction edit" + options);
            Cubson.Run("maketemplate edit" + options);

            //delete
            Cubson.Run("makeformxml delete" + options);
            if (IsSwitch("a")) {
                Cubson.Run("makeform -a -l -u " + table + "_delete");
            } else {
                Cubson.Run("makeform -l -u " + table + "_delete");
            }
            Cubson.Run("makeaction delete" + options);
            Cubson.Run("maketemplate delete" + options);

            //view
            Cubson.Run("makeaction view" + options);
            Cubson.Run("maketemplate view" + options);
        }

        protected override string[] GetHelp() {
            String[] ret = { 
                CubStrings.Wizard_Headline, "",
                "wizard [-s] [-a] [table]",
                "\t-s\t" + CubStrings.MakeAction_OptionS,
                "\t-a\t" + CubStrings.MakeAction_OptionA,
                "\ttable\t" + CubStrings.MakeAction_ArgTable,
                "", CubStrings.Note + ":", CubStrings.NeedODBC
            };
            return ret;
        }


    }
}
