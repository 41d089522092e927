// Stand-in for the framework's task extensions: WithSync continues on the caller's context, NoSync does not.
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Solribex
{
    public static class TaskExtensions
    {
        public static ConfiguredTaskAwaitable WithSync(this Task task) => task.ConfigureAwait(true);

        public static ConfiguredTaskAwaitable<T> WithSync<T>(this Task<T> task) => task.ConfigureAwait(true);

        public static ConfiguredTaskAwaitable NoSync(this Task task) => task.ConfigureAwait(false);

        public static ConfiguredTaskAwaitable<T> NoSync<T>(this Task<T> task) => task.ConfigureAwait(false);
    }
}
