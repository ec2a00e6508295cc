/*
 * Base for commands that need a XOOPS root path and a module directory name: IsPrecondition checks
 * the root path first and then the name, logging only the first one missing, and GetCUI hands
 * subclasses the same MyCUI, already cast.
 */
using ZendeNo.ExtoolsD;
using ZendeNo.ExtoolsD.CUIFramework;

namespace cubson.Command {
    public abstract class CubsonStandardCommand : CUICommand {
        public override bool IsPrecondition() {

            MyCUI cui = (MyCUI)mCui;

            if (!cui.HasXoopsRootPath()) {
                mLogger.AddError(CubStrings.Error_YouHaveToSetXOOPS_ROOT_PATH);
                return false;
            }

            if (!cui.HasDirname()) {
                mLogger.AddError(CubStrings.Error_YouHaveToSetMODULE_NAME);
                return false;
            }
            return true;
        }

        protected MyCUI GetCUI() {
            return (MyCUI)mCui;
        }
    }
}
