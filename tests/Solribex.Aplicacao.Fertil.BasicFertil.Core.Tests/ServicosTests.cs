/*
 * Starts the clock and tractor workers and waits at most five seconds for the first value each
 * event raises, then checks that value against a range.
 */
using System;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Workers;
using Xunit;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Tests
{
    public class ServicosTests
    {
        [Fact]
        public async Task RelogioInformaAHoraAtual()
        {
            using var relogio = new ServicoRelogio();
            var recebida = new TaskCompletionSource<DateTime>();
            // TrySetResult keeps later ticks from throwing, because only the first value is kept.
            relogio.DataAtualizada += (_, data) => recebida.TrySetResult(data);
            var antes = DateTime.Now;

            relogio.Start();
            // WaitAsync turns a worker that never raises the event into a TimeoutException after
            // five seconds instead of a hung test.
            var hora = await recebida.Task.WaitAsync(TimeSpan.FromSeconds(5));
            relogio.Stop();

            // The reported time must fall between the moment before Start and the moment of the
            // check.
            Assert.InRange(hora, antes, DateTime.Now);
        }

        [Fact]
        public async Task TratorInformaVelocidadeAreaEProdutividade()
        {
            using var trator = new ServicoTrator();
            var velocidade = new TaskCompletionSource<double>();
            var area = new TaskCompletionSource<double>();
            var produtividade = new TaskCompletionSource<double>();
            trator.VelocidadeAtual += (_, v) => velocidade.TrySetResult(v);
            trator.AreaAtual += (_, v) => area.TrySetResult(v);
            trator.ProdutividadeAtual += (_, v) => produtividade.TrySetResult(v);

            trator.Start();
            // All three events must fire before the timeout, and each first value is then checked
            // against its own range.
            var valores = await Task.WhenAll(velocidade.Task, area.Task, produtividade.Task).WaitAsync(TimeSpan.FromSeconds(5));
            trator.Stop();

            Assert.InRange(valores[0], 0, 10);
            Assert.InRange(valores[1], 0, 12);
            Assert.InRange(valores[2], 0, 7);
        }
    }
}
