/*
 * Maps an application type string to the clone command that handles it, through one shared factory
 * that is created on first request. Only the template type, compared without regard to case,
 * yields a TemplateCloneCommand built on a new TemplateCloneEngine.
 */
using System;
using GaldaLor.SystemCenter.CommonHelper;

namespace GaldaLor.SystemCenter
{
    public class CloneCommandFactory
    {
        public static CloneCommandFactory cloneCommandFactory = null;

        private CloneCommandFactory()
        {
        }
        public static CloneCommandFactory GetCloneCommandFactory()
        {
            //if instance not yet created, create it
            if (cloneCommandFactory == null)
            {
                cloneCommandFactory = new CloneCommandFactory();
            }
            //return instance
            return cloneCommandFactory;
        }
        public CloneCommand GetCloneCommand(string strType)
        {
            CloneCommand cloneCmd = null;
            // A null or empty type returns null before any comparison, so ToLower is never called
            // on null.
            if (string.IsNullOrEmpty(strType))
            {
                return null;
            }
            if (strType.ToLower() == ApplicationTypeConstants.TEMPLATE.ToLower())
            {
                cloneCmd = new TemplateCloneCommand(new TemplateCloneEngine());
            }

            // This stays null for any non-empty type that does not match the template constant.
            return cloneCmd;
        }
    }
}
