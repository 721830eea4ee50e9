/*
 * Accepts every action for an aggregate target and reports success without doing any work.
 */
using System;

namespace GaldaLor.OM.Storage.Tasks
{
    public class AggregateTaskClass : BaseTaskClass
    {
        public AggregateTaskClass(string filer, String aggr, bool guiContextAvailable)
            : base(filer, aggr, guiContextAvailable)
        {
        }
        protected override bool ProcessRequestImpl(TARGET_ACTION action)
        {
            return true;
        }
    }
}
