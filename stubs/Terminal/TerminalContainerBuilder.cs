// Stand-in for the terminal shell's own registrations: the framework services, the machine and its controller
// models, the framework's own fertiliser modules, the Login application's screens and the device session,
// handed to the application's container.
using System;
using System.Collections.Generic;
using System.Threading;
using Solribex.Aplicacao.Login.Apresentacao.AvisoSistema;
using Solribex.Aplicacao.Login.Apresentacao.GerenciamentoTrabalho.PainelDeControle;
using Solribex.Aplicacao.Login.Apresentacao.Login.PainelDeControle;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Framework.Infraestrutura.DependencyInversion;
using Solribex.Framework.Infraestrutura.Native;
using Solribex.Infraestrutura.Dependency;
using Solribex.Maquina;
using Solribex.Maquina.Controladores.ModeloAplicacao.Fertil;
using Solribex.Maquina.Controladores.ModeloAplicacao.Pulverizacao;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Mensagens.ModuloOperacao.SessoesDoDispositivo.Dados;
using Solribex.Presentation.View;

namespace Solribex.Terminal
{
    public sealed class TerminalContainerBuilder : ImmutableContainerBuilder
    {
        public TerminalContainerBuilder(Bus bus, MaquinaSimulada maquina, SessaoDoDispositivo sessaoDoDispositivo)
            : base(Registros(bus, maquina, sessaoDoDispositivo))
        {
        }

        private static IEnumerable<ContainerRegistration> Registros(Bus bus, MaquinaSimulada maquina, SessaoDoDispositivo sessaoDoDispositivo)
        {
            yield return ContainerRegistration.ForInstance<Solribex.Domain.Application.Messaging.Bus>(bus);
            yield return ContainerRegistration.ForInstance(maquina);
            yield return ContainerRegistration.ForInstance(sessaoDoDispositivo);
            yield return ContainerRegistration.ForInstance<SynchronizationContext>(new ContextoDaTela());
            foreach (var registro in new[]
            {
                CreateSingleton<NavigationController>(),
                CreateSingleton<MessageDialog>(),
                CreateSingleton<SerialPortFactory>(),
                CreateSingleton<ModeloApresentacaoAvisoSistema>(),
                CreateSingleton<CicloDeVidaGerenciamentoTrabalho>(),
                CreateSingleton<CicloDeVidaLogin>(),
                CreateSingleton<ModeloAplicacaoControladorFertilNenhum>(),
                CreateSingleton<ModeloAplicacaoControladorFertilMotorHidraulico>(),
                CreateSingleton<ModeloAplicacaoControladorFertilMotorHidraulicoDoisProdutos>(),
                CreateSingleton<ModeloAplicacaoControladorFertilMotorHidraulicoTresProdutos>(),
                CreateSingleton<ModeloAplicacaoControladorFertilMotorEletrico>(),
                CreateSingleton<ModeloAplicacaoControladorFertilSimulado>(),
                CreateSingleton<ModeloAplicacaoControladorPulverizacaoNenhum>(),
                CreateSingleton<ModeloAplicacaoControladorPulverizacaoSimulado>(),
                CreateSingleton<ModeloAplicacaoControladorPulverizacaoPonteH>(),
                CreateSingleton<ModeloAplicacaoControladorPulverizacaoPonteHDoisProdutos>(),
                CreateSingleton<ModeloAplicacaoControladorPulverizacaoTransistor>(),
                CreateSingleton<ModeloAplicacaoControladorPulverizacaoTransistorDoisProdutos>(),
                CreateSingleton<ModeloAplicacaoControladorVeiculoNenhum>(),
                CreateSingleton<ModeloAplicacaoControladorVeiculoGuia>(),
                CreateSingleton<FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoGuia>(),
                CreateSingleton<FertilMotorHidraulicoDoisProdutosPulverizacaoTransistorVeiculoNenhum>(),
                CreateSingleton<FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoGuia>(),
                CreateSingleton<FertilMotorHidraulicoDoisProdutosPulverizacaoPonteHVeiculoNenhum>(),
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoGuia>(),
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoTransistorDoisProdutosVeiculoNenhum>(),
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoGuia>(),
                CreateSingleton<FertilMotorHidraulicoUmProdutoPulverizacaoPonteHDoisProdutosVeiculoNenhum>(),
            }.WithAbstractions())
            {
                yield return registro;
            }
        }

        /// <summary>The screen's thread: posted work runs at once, in order.</summary>
        private sealed class ContextoDaTela : SynchronizationContext
        {
            private readonly object trava = new object();

            /// <summary>
            /// Runs the callback synchronously on the calling thread while holding the lock, and
            /// returns only after it finishes, unlike the base SynchronizationContext, whose Post
            /// queues the callback to the thread pool and returns at once.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state)
            {
                lock (trava)
                    d(state);
            }

            public override void Send(SendOrPostCallback d, object state) => Post(d, state);
        }
    }
}
