// Stand-in for the framework's background workers: a LoopingTask runs its loop on the thread pool until stopped.
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Framework.Aplicacao.Workers
{
    public abstract class Worker
    {
    }
}

namespace Solribex.Dominio.Aplicacao.Workers
{
    public sealed class LoopingTask : IDisposable
    {
        private readonly Func<CancellationToken, Task> laco;
        private CancellationTokenSource cancelamento;

        public LoopingTask(Func<CancellationToken, Task> laco)
        {
            this.laco = laco;
        }

        public void Start()
        {
            Stop();
            cancelamento = new CancellationTokenSource();
            var token = cancelamento.Token;
            Task.Run(async () =>
            {
                try
                {
                    await laco(token);
                }
                catch (OperationCanceledException)
                {
                }
            });
        }

        public void Stop()
        {
            cancelamento?.Cancel();
            cancelamento = null;
        }

        public void Dispose() => Stop();
    }
}
