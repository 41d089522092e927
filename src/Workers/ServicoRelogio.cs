/*
 * Clock worker that raises DataAtualizada with the local time about once per second on a
 * LoopingTask. Start creates and starts the loop. Stop and Dispose reach the loop through
 * null-conditional calls, so they do nothing before Start.
 */
using System;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Aplicacao.Workers;
using Solribex.Dominio.Aplicacao.Workers;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Validation;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Workers
{
    public class ServicoRelogio : Worker, IDisposable
    {
        public event EventHandler<DateTime> DataAtualizada;

        private LoopingTask loopingTask;

        public void Dispose()
        {
            loopingTask?.Dispose();
            GC.SuppressFinalize(this);
        }

        public void Start()
        {
            loopingTask = new LoopingTask(Run);
            loopingTask.Start();
        }

        public void Stop()
        {
            loopingTask?.Stop();
        }

        private async Task Run(System.Threading.CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                DataAtualizada?.Invoke(this, DateTime.Now);
                // The event fires before the first wait, so subscribers get a time right after
                // Start. Cancelling the token ends the delay early with TaskCanceledException.
                await Task.Delay(1000, cancellationToken).WithSync();
            }
        }
    }
}
