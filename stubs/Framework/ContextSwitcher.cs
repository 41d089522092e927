// Stand-in for the framework's context switch: awaiting it continues on the given synchronization context.
using System;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Solribex.Threading
{
    public static class ContextSwitcher
    {
        public static Awaitable SwitchTo(SynchronizationContext context) => new Awaitable(context);

        public readonly struct Awaitable : INotifyCompletion
        {
            private readonly SynchronizationContext context;

            public Awaitable(SynchronizationContext context)
            {
                this.context = context;
            }

            public bool IsCompleted => context == null || SynchronizationContext.Current == context;

            public Awaitable GetAwaiter() => this;

            public void OnCompleted(Action continuation) => context.Post(_ => continuation(), null);

            public void GetResult()
            {
            }
        }
    }
}
