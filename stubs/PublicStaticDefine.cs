// Stand-in for the runtime of Common's hidden strings (see README, "Stand-ins").
// It decodes nothing: each numbered look-up throws NotSupportedException naming its number,
// and the start-up call does nothing.
using System;

namespace PublicStaticDefine
{
    public static class Lib
    {
        public static object dLZ1jsAQY6(int id)
        {
            throw new NotSupportedException("Hidden string " + id + " is not available in this build.");
        }

        public static void v08Jw6azV79JF()
        {
        }
    }
}
