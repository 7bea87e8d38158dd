// Stand-in for Awesome.Iiko.ViewSession, the maker's library for the plug-in's views on iikoFront's screen.
namespace Awesome.Iiko.ViewSession
{
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
