/*
 * Immutable pair of an integer update reason and an untyped details object, both fixed at
 * construction.
 */
using System;

namespace CydaVel.FdtActiveX
{
    internal class UpdateUiArgs
    {
        #region Constructors

        public UpdateUiArgs(int reason, Object details)
        {
            Reason = reason;
            Details = details;
        }

        #endregion

        #region Properties/Indexers/Events

        public Object Details { get; private set; }
        public int Reason { get; private set; }

        #endregion
    }
}
