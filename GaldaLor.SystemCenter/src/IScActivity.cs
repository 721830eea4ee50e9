/*
 * An operation as a tree node: id, parent id, type, status, children, and an eventError
 * notification that carries a status.
 */
namespace GaldaLor.SystemCenter
{
    using System;
    using System.Collections.Generic;

    public interface IScActivity
    {
        ScOperationId Id { get; set; }
        ScOperationId ParentId { get; set; }

        event NotifyEvent eventError;

        ScOperationType Type { get; set; }

        ScStatusInfo Status { get; set; }

        List<IScActivity> Children { get; set; }
    }
}
