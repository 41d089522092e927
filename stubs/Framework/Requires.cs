// Stand-in for the framework's argument checks.
using System;

namespace Solribex.Validation
{
    public static class Requires
    {
        public static void NotNull(object value, string parameterName)
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);
        }
    }
}
