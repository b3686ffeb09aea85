/*
 * Groups the enums and the single update-reason constant used by the DTM integration layer.
 */
namespace CydaVel.DtmIntegration
{
    internal class Constants
    {
        /// <summary>
        /// Members take implicit values from 0 upward in declaration order. Inserting or reordering
        /// members shifts the numbers of those after them, which matters wherever these values are
        /// cast to or from int.
        /// </summary>
        public enum DataSetState
        {
            Default,
            ValidModified,
            InvalidModified,
            AllDataLoaded,
        }

        public class UpdateReason
        {
            /// <summary>
            /// This is an int constant rather than an enum member, so it fits int reason fields
            /// such as UpdateUiArgs.Reason.
            /// </summary>
            public const int DtmStatusChanged = 1;
        }

        public enum DtmState
        {
            Up,
            NewCreated,
            NewEnabled,
            ExistingCreated,
            Running,
            Configured,
            GoingOffline,
            Online,
            GoingOnline,
            Destroyed,
            CommunicationSet,
            Zombie,
            Aborted,
        }

        public enum UserRole
        {
            Observer,
            Operator,
            Maintenance,
            PlanningEngineer,
            Administrator,
            OEMService,
        }
    }
}
