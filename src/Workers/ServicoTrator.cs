/*
 * Worker that publishes three random readings on VelocidadeAtual, AreaAtual and
 * ProdutividadeAtual, each from its own LoopingTask with its own period. The values are random
 * rather than measured, so each tick is unrelated to the last. Start builds all three loops before
 * starting any. Stop and Dispose reach each loop through null-conditional calls, so they do
 * nothing before Start.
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
    public class ServicoTrator : Worker, IDisposable
    {
        public event EventHandler<double> VelocidadeAtual;
        public event EventHandler<double> AreaAtual;
        public event EventHandler<double> ProdutividadeAtual;

        private LoopingTask taskVelocidade;
        private LoopingTask taskArea;
        private LoopingTask taskProdutividade;

        public void Dispose()
        {
            taskVelocidade?.Dispose();
            taskArea?.Dispose();
            taskProdutividade?.Dispose();
        }

        public void Start()
        {
            taskVelocidade = new LoopingTask(RunVelocidade);
            taskArea = new LoopingTask(RunArea);
            taskProdutividade = new LoopingTask(RunProdutividade);

            taskVelocidade.Start();
            taskArea.Start();
            taskProdutividade.Start();
        }

        public void Stop()
        {
            taskVelocidade?.Stop();
            taskArea?.Stop();
            taskProdutividade?.Stop();
        }

        private async Task RunVelocidade(System.Threading.CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // NextDouble gives a value in [0, 1), so this reading lies in [0, 10); a draw of
                // 0.25 publishes 2.5.
                var valor = new Random().NextDouble() * 10;
                VelocidadeAtual?.Invoke(this, valor);
                // The periods differ (400, 450 and 500 ms), so the three events drift apart
                // instead of firing together.
                await Task.Delay(400, cancellationToken).WithSync();
            }
        }

        private async Task RunArea(System.Threading.CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // Same scheme scaled to [0, 12); a draw of 0.25 gives 3.0.
                var valor = new Random().NextDouble() * 12;
                AreaAtual?.Invoke(this, valor);
                await Task.Delay(450, cancellationToken).WithSync();
            }
        }

        private async Task RunProdutividade(System.Threading.CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                // Scaled to [0, 7); a draw of 0.5 gives 3.5, published every 500 ms.
                var valor = new Random().NextDouble() * 7;
                ProdutividadeAtual?.Invoke(this, valor);
                await Task.Delay(500, cancellationToken).WithSync();
            }
        }
    }
}
