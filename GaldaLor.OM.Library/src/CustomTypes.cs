namespace GaldaLor.OM.Library
{
    public class CustomTypes
    {
        public CustomTypes()
        {
        }

        /// <summary>
        /// Values start at 1, so default(SnapMirrorState) is 0 and matches no named state.
        /// </summary>
        public enum SnapMirrorState
        {
            uninitialized = 1,
            snapmirrored = 2,
            brokenOff = 3,
            quiesced = 4,
            source = 5,
            unknown = 6,
            // A relationship's transfer status (GaldaLor.OM.Server.Monitoring, the SnapMirror tasks of GaldaLor.OM.Storage.Tasks) beside its
            // state; mapSnapMirrorState reads either text.
            Unknown = unknown,
            Idle = 7,
            Transferring = 8,
            TransferringScheduled = 9,
            Failed = 10,
            RestoreScheduled = 11,
            Initializing = 12,
            Resyncing = 13,
            Resumed = 14,
            Updating = 15,
            Paused = 16
        }
    }
}
