// Stand-in for the runtime of Dal's hidden strings and resources (see README, "Stand-ins").
// It decodes nothing: each numbered look-up and the resource key throw NotSupportedException,
// and the start-up hook does nothing.
using System;

namespace StringResources
{
    public static class pLdEALGZaayqDKfGaj
    {
        public static object O3d2sZLsrI(int id)
        {
            throw new NotSupportedException("Hidden string " + id + " is not available in this build.");
        }
    }
}

namespace Resources
{
    public static class EvjfMw
    {
        public static string aub
        {
            get { throw new NotSupportedException("Hidden resource EvjfMw.aub is not available in this build."); }
        }
    }
}

namespace Shared
{
    public static class StartupHook
    {
        public static void Warmup()
        {
        }
    }
}
