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
            unknown = 6
        }
    }
}
