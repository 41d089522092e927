/*
 * These tests drive older screen view models through a Terminal test host. AbrirRaiz builds a
 * terminal with the TelasAntigas types, resolves the root view model and pushes it onto navigation
 * with a user session. The first two tests use that root for tab changes, a pop-up round trip,
 * exit confirmation and controller simulation. The third resolves the pop-up menus object on its
 * own and checks that its commands open pop-ups carrying the chosen product.
 */
using System;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Avaliacao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.ControladorDoFertil;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.ShapeFromResource;
using Solribex.Aplicacao.Login.Aplicacao.GerenciamentoTrabalho;
using Solribex.Aplicacao.Login.Aplicacao.Login;
using Solribex.Mathematics.Model.GeoMapping;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Xunit;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Tests
{
    public class VersaoAnteriorTests
    {
        /// <summary>
        /// These view model types are passed to the Terminal constructor in AbrirRaiz, together
        /// with its first string argument as written.
        /// </summary>
        private static readonly Type[] TelasAntigas =
        {
            typeof(RootViewModel), typeof(DoseTeoricaViewModel), typeof(GpsPopUpViewModel), typeof(SistemaPopUpViewModel),
            typeof(ControladorRootPopUpViewModel), typeof(MotorRootPopUpViewModel), typeof(RootDiscoPopUpViewModel),
            typeof(RootCortePopUpViewModel), typeof(RootProdutoPopUpViewModel), typeof(TanqueRootOperacaoPopUpViewModel),
            typeof(ProdutoRootConfiguracaoAvancadaPopUpViewModel), typeof(ControladorDoFertilViewModel), typeof(ShapeFromResourceViewModel),
        };

        /// <summary>
        /// The push task is returned without being awaited. The first test awaits it only after
        /// confirming exit, and the stack is empty at that point.
        /// </summary>
        private static (Terminal Terminal, RootViewModel Raiz, Task<Void> Execucao) AbrirRaiz()
        {
            var terminal = new Terminal("MotorHidraulico/Nenhum/Nenhum", TelasAntigas);
            var raiz = terminal.Resolver<RootViewModel>();
            // The session uses the terminal's device identity and a work plan made of a single
            // polygon shape map.
            var sessao = new SessaoUsuario(terminal.Sessao.Identidade.IdentidadeDispositivo, new PlanejamentoTrabalhoBase(new[] { new MapaPlanejamentoTrabalho(new ShapeMap(ShapeType.Polygon)) }));
            // The presenter input is the session paired with false. The RootViewModel result type
            // is Void, so the task only signals completion.
            var execucao = terminal.Navegacao.PushAsync(new PresenterBase<RootViewModel, (SessaoUsuario, bool), Void>(raiz), (sessao, false));
            return (terminal, raiz, execucao);
        }

        [Fact]
        public async Task RaizAntigaTrocaAbasAbrePopUpRestauraOBotaoEPerguntaAntesDeSair()
        {
            var (terminal, raiz, execucao) = AbrirRaiz();
            raiz.NavegarConfiguracao.Execute(null);
            Assert.Equal(EnumTelaRoot.Configuracao, raiz.TelaSelecionada);
            Assert.Equal("Configuração", raiz.Titulo);

            raiz.BtnPopUpConfiguracaoSistema.Execute(null);
            var sistema = Assert.IsType<SistemaPopUpViewModel>(terminal.Navegacao.Top);
            Assert.Equal(EstadosDoBotao.Pressionado, raiz.ConfiguracaoEstadoBtnSistema);
            sistema.BtnVoltar.Execute(null);
            // The reset to Normal is polled with Terminal.Esperar instead of being asserted at
            // once after BtnVoltar.
            await Terminal.Esperar(() => raiz.ConfiguracaoEstadoBtnSistema == EstadosDoBotao.Normal);
            Assert.Same(raiz, terminal.Navegacao.Top);

            // Exit raises a pending question first. Only the Yes answer lets the push task finish
            // and empties the navigation stack.
            raiz.BtnSair.Execute(null);
            Assert.NotNull(terminal.Mensagens.PendingQuestion);
            terminal.Mensagens.Answer(MessageDialogResult.Yes);
            await execucao;
            Assert.Empty(terminal.Navegacao.Stack);
        }

        [Fact]
        public async Task SimulacaoDoControladorIniciaEParaOSensorDePosicao()
        {
            var (terminal, raiz, _) = AbrirRaiz();
            var controlador = raiz.ControladorDoFertilViewModel;
            // The cast exposes ExecuteAsync so the test can await it. The same command starts the
            // simulation and, on its second run, stops it.
            var simular = (SynchronizedCommand)controlador.IniciarPararSimulacao;

            await simular.ExecuteAsync();
            terminal.Maquina.Velocidade = 9f;
            // Advancing the machine by two seconds after setting speed 9 lets the controller pick
            // up speed and position while simulating.
            terminal.Maquina.Avancar(TimeSpan.FromSeconds(2));

            Assert.True(controlador.Simulando);
            Assert.Equal(9f, controlador.Velocidade);
            Assert.Equal(terminal.Maquina.Posicao.ToDegreePoint(), controlador.PosicaoGPS);

            await simular.ExecuteAsync();
            terminal.Maquina.Velocidade = 3f;
            terminal.Maquina.Avancar(TimeSpan.FromSeconds(2));

            Assert.False(controlador.Simulando);
            // After stopping, the machine speed changes to 3 and time advances, yet the controller
            // still reports 9. This shows the sensor no longer feeds it, and no message was
            // raised.
            Assert.Equal(9f, controlador.Velocidade);
            Assert.Empty(terminal.Mensagens.Messages);
        }

        [Fact]
        public void ComandosJuntadosAoMenuAbremAsTelasAntigas()
        {
            var terminal = new Terminal();
            var menus = terminal.Resolver<MenusInterativosDoPopUp>();
            // Produto is set before either command runs, so both pop-ups are expected to carry 2.
            menus.Produto = 2;

            menus.ComandoBtnConfiguracaoAvancada.Execute(null);
            var avancada = Assert.IsType<MotorConfiguracaoAvancadaPopUpViewModel>(terminal.Navegacao.Top);
            // The second command pushes its pop-up over the first, so Top now holds the
            // calibration view model.
            menus.ComandoBtnAvaliarCalibracaoProduto.Execute(null);
            var avaliar = Assert.IsType<AvaliarCalibracaoProdutoViewModel>(terminal.Navegacao.Top);

            Assert.Equal(2, avancada.Produto);
            Assert.Equal(2, avaliar.Produto);
        }
    }
}
