// Stand-in for the storage controllers: errno numbers of failed replies, from the table that the
// client (001) maps back to its ErrnoException types.
namespace FilerSim
{
    public static class Errno
    {
        public static int Number(string name)
        {
            // Replaced by 001's shared table once it is in.
            return 13001;
        }
    }
}
