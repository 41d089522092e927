/*
 * Starts the application with different controller setups and checks the module screen it opens:
 * its tabs, the power button, the report, the alarm strip, leaving and reopening the module,
 * border recording and the information screens. The controller string given to Terminal picks the
 * module. Each test reads the screen that Iniciar returns, either casting it to one selector type
 * or using dynamic where a theory covers several selector types. Where a command asks a question
 * or works in the background, the test answers through the terminal and then awaits the command's
 * Execution or polls with Terminal.Esperar.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilEletrico;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilHidraulico;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilNenhum;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Principal.ModuloFertilSimulado;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp;
using Solribex.Aplicacao.Login.Apresentacao.AvisoSistema;
using Solribex.Maquina.Controladores.ModeloAplicacao.Veiculo;
using Solribex.Presentation.View;
using Xunit;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Tests
{
    public class ModulosTests
    {
        /// <summary>
        /// Each setup maps to its own selector with four main contents. The selector starts on the
        /// Operacao tab for Nenhum and Simulado and on Configuracao otherwise, and it shows its own
        /// report content after ExibirRelatorio.
        /// </summary>
        [Theory]
        [InlineData("Nenhum/Nenhum/Nenhum", typeof(SeletorFertilNenhum), EnumTelaRoot.Operacao, typeof(ConteudoCentralRelatorioFertilNenhumViewModel))]
        [InlineData("MotorHidraulico/Nenhum/Nenhum", typeof(SeletorFertilMotorHidraulico), EnumTelaRoot.Configuracao, typeof(ConteudoCentralRelatorioFertilMotorHidraulicoViewModel))]
        [InlineData("MotorEletrico/Nenhum/Nenhum", typeof(SeletorFertilMotorEletrico), EnumTelaRoot.Configuracao, typeof(ConteudoCentralRelatorioFertilMotorEletricoViewModel))]
        [InlineData("Simulado/Simulado/Guia", typeof(SeletorFertilSimulado), EnumTelaRoot.Operacao, typeof(ConteudoCentralRelatorioFertilSimuladoViewModel))]
        [InlineData("MotorHidraulico/Nenhum/Guia", typeof(SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia), EnumTelaRoot.Configuracao, typeof(ConteudoCentralRelatorioFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuiaViewModel))]
        public void AplicacaoAbreOModuloDosControladoresDaMaquinaComSuasAbas(string controladores, Type seletor, EnumTelaRoot inicial, Type relatorio)
        {
            // dynamic lets one test read members that the different selector types share only by
            // name.
            dynamic modulo = new Terminal(controladores).Iniciar();

            Assert.IsType(seletor, modulo);
            Assert.Equal(4, ((System.Collections.ICollection)modulo.ConteudosPrincipais).Count);
            Assert.Equal(inicial, (EnumTelaRoot)modulo.EnumTelaRoot);
            ((System.Windows.Input.ICommand)modulo.ExibirRelatorio).Execute(null);
            Assert.Equal(EnumTelaRoot.Relatorio, (EnumTelaRoot)modulo.EnumTelaRoot);
            Assert.IsType(relatorio, modulo.ConteudoAtual);
        }

        [Fact]
        public async Task BotaoPowerAplicaADoseEscolhidaEDesliga()
        {
            var terminal = new Terminal();
            // The default setup, MotorHidraulico/Nenhum/Nenhum, opens
            // SeletorFertilMotorHidraulico.
            var seletor = (SeletorFertilMotorHidraulico)terminal.Iniciar();
            seletor.ExibirDose.Execute(null);
            var dose = Assert.IsType<DoseViewModel>(terminal.Navegacao.Top);
            // Dose2 is chosen and applied before the confirm. The power button then starts
            // application at a dose of 200, compared to two decimal places.
            dose.EnumDose = EnumDose.Dose2;
            dose.ComandoDose.Execute(null);
            dose.BtnConfirmar.Execute(null);

            seletor.BotaoPower.Execute(null);
            var ligado = seletor.ModeloAplicacaoControladorFertil;
            Assert.True(ligado.Sensores.Aplicando);
            Assert.Equal(200f, ligado.Indicadores.DoseAplicadaProduto1.Value, 2);

            // A second press turns application off and drops the applied dose to 0.
            seletor.BotaoPower.Execute(null);
            Assert.False(ligado.Sensores.Aplicando);
            Assert.Equal(0f, ligado.Indicadores.DoseAplicadaProduto1);
            await Task.CompletedTask;
        }

        [Theory]
        [InlineData("MotorHidraulico/Nenhum/Nenhum")]
        [InlineData("MotorHidraulico/Nenhum/Guia")]
        public async Task RelatorioListaATelemetriaGravada(string controladores)
        {
            var terminal = new Terminal(controladores);
            dynamic seletor = terminal.Iniciar();
            ((System.Windows.Input.ICommand)seletor.BotaoPower).Execute(null);
            // Power stays on while the machine advances three one-second steps, so the report's
            // single entry must hold at least three telemetry points.
            for (int i = 0; i < 3; i++)
                terminal.Maquina.Avancar(TimeSpan.FromSeconds(1));
            ((System.Windows.Input.ICommand)seletor.ExibirRelatorio).Execute(null);
            dynamic relatorio = seletor.ConteudoAtual;

            // The load is awaited and expected to return false, and the lists are read only after
            // it completes.
            Assert.False(await relatorio.ObterTelemetriasPontuais());

            Assert.True(((dynamic)Enumerable.Single(relatorio.TelemetriasPontuais)).Telemetrias.Count >= 3);
            // The speed indicator must show the machine's simulated speed exactly as ToString
            // formats it.
            Assert.Contains(((System.Collections.IEnumerable)relatorio.Indicadores).Cast<dynamic>(), i => i.Identidade == "Velocidade" && i.Valor == terminal.Maquina.VelocidadeSimulada.ToString());
        }

        [Fact]
        public async Task AlarmeDaMaquinaApareceNaFaixaTambemDepoisDeReabrir()
        {
            var terminal = new Terminal("MotorHidraulico/Nenhum/Guia");
            var seletor = (SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia)terminal.Iniciar();
            // An alarm makes the strip visible. After leaving to the menu and starting again,
            // Visivel is cleared by hand so that only the later alarms can set it. The alarm
            // registered with true must also set VisivelCritico.
            terminal.Maquina.RegistrarAlarme("Velocidade baixa", 1f);
            Assert.True(seletor.Visivel);

            seletor.BotaoVoltarMenu.Execute(null);
            terminal.Mensagens.Answer(MessageDialogResult.Yes);
            // The command is cast to SynchronizedCommand because ICommand.Execute gives nothing to
            // await. Execution is the run in which the Yes was answered.
            await ((SynchronizedCommand)seletor.BotaoVoltarMenu).Execution;
            // The result of Iniciar is ignored and the old seletor reference is kept, so the
            // checks that follow rely on the container giving back the same selector.
            terminal.Iniciar();
            seletor.Visivel = false;
            terminal.Maquina.RegistrarAlarme("Velocidade baixa", 1f);
            terminal.Maquina.RegistrarAlarme("Nível baixo", 2f, true);

            Assert.True(seletor.Visivel);
            Assert.True(seletor.VisivelCritico);
        }

        [Theory]
        [InlineData("MotorHidraulico/Nenhum/Guia")]
        [InlineData("Simulado/Simulado/Guia")]
        public async Task SairPerguntaEFinalizaOsControladores(string controladores)
        {
            var terminal = new Terminal(controladores);
            dynamic seletor = terminal.Iniciar();
            // The guide is started too, so leaving must finalize both controllers.
            var veiculo = terminal.Resolver<ModeloAplicacaoControladorVeiculoGuia>();
            veiculo.ComandoInicializar.Execute(null);
            var sair = (SynchronizedCommand)seletor.BotaoVoltarMenu;

            sair.Execute(null);
            // Leaving first asks a question, and the run is awaited only after the Yes. Both
            // controllers must then be null and the selector off the stack.
            Assert.NotNull(terminal.Mensagens.PendingQuestion);
            terminal.Mensagens.Answer(MessageDialogResult.Yes);
            await sair.Execution;

            Assert.Null(terminal.Fertil.Controlador);
            Assert.Null(veiculo.Controlador);
            Assert.DoesNotContain((object)seletor, terminal.Navegacao.Stack);
        }

        [Fact]
        public async Task BordaduraFechadaPodeSerCriadaDeNovo()
        {
            var terminal = new Terminal("MotorHidraulico/Nenhum/Guia");
            var seletor = (SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia)terminal.Iniciar();
            var veiculo = seletor.ModeloAplicacaoControladorVeiculoGuia;
            // Border recording starts in the background, so its state is polled with Esperar
            // rather than read at once.
            seletor.BotaoCriarBordadura.Execute(null);
            await Terminal.Esperar(() => veiculo.GravandoBordadura);

            // Pressing while recording raises a warning, and confirming it stops the recording.
            seletor.BotaoCriarBordadura.Execute(null);
            terminal.ResponderAviso(OpcoesAvisoSistema.Confirmar);
            await Terminal.Esperar(() => !veiculo.GravandoBordadura);
            // A third press must start a new border straight away, with no warning left on top.
            seletor.BotaoCriarBordadura.Execute(null);

            await Terminal.Esperar(() => veiculo.GravandoBordadura);
            Assert.IsNotType<ModeloApresentacaoAvisoSistema>(terminal.Navegacao.Top);
        }

        [Fact]
        public async Task ReabrirOModuloReiniciaOsDoisControladores()
        {
            var terminal = new Terminal("MotorHidraulico/Nenhum/Guia");
            var seletor = (SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia)terminal.Iniciar();
            var primeiro = seletor.ModeloAplicacaoControladorVeiculoGuia.Controlador;
            Assert.NotNull(primeiro);

            // Starting again replaces the guide controller in the background. Esperar waits for a
            // controller that is neither null nor the first one, and the fertilizer controller
            // must then be set as well.
            terminal.Iniciar();

            await Terminal.Esperar(() => seletor.ModeloAplicacaoControladorVeiculoGuia.Controlador != null && seletor.ModeloAplicacaoControladorVeiculoGuia.Controlador != primeiro);
            Assert.NotNull(seletor.ModeloAplicacaoControladorFertil.Controlador);
        }

        [Fact]
        public void TelasDeInformacaoAbremDaConfiguracao()
        {
            var terminal = new Terminal();
            var seletor = (SeletorFertilMotorHidraulico)terminal.Iniciar();
            // For this setup, configuration is the content shown first.
            var configuracao = Assert.IsType<ConteudoCentralConfiguracaoFertilMotorHidraulicoViewModel>(seletor.ConteudoAtual);

            configuracao.ComandoInformacaoGps.Execute(null);
            var gps = Assert.IsType<InformacaoDoGpsViewModel>(terminal.Navegacao.Top);
            // The GPS screen is given the guide selector even though this setup names no guide
            // controller.
            Assert.NotNull(gps.SeletorFertilMotorHidraulicoPulverizacaoNenhumVeiculoGuia);
            gps.BtnVoltar.Execute(null);
            configuracao.ComandoInformacaoDoDispositivo.Execute(null);
            Assert.IsType<InformacaoDoSistemaViewModel>(terminal.Navegacao.Top);
            configuracao.MenusInterativosDoPopUp.ComandoBtnEnderecoDaEletronicaProduto.Execute(null);

            var enderecos = Assert.IsType<EnderecoDaEletronicaProdutoViewModel>(terminal.Navegacao.Top);
            Assert.Equal(19, enderecos.ListaDeTesteEnderecoEletronica.Count);
        }
    }
}
