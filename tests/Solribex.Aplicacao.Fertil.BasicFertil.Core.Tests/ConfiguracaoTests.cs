/*
 * Drives the configuration, calibration, test and alarm screens through a started Terminal and
 * checks what each screen saves, sends to the machine or shows. Each test starts a fresh Terminal
 * with Ligado, then opens a screen with Abrir. It sets the screen's bound fields, runs its buttons
 * and awaits the run that Abrir returned, which ends when the screen leaves the navigation stack.
 * Screens that raise a system warning have their task started first and are then answered with
 * ResponderAviso, because the warning sits on top of the stack until it is answered. Several
 * checks reopen a screen and then read the instance they already hold, so they rely on the
 * container giving back the same screen object.
 */
using System.Linq;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Avaliacao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Teste;
using Solribex.Aplicacao.Login.Apresentacao.AvisoSistema;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.DispositivosControlando;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.TiposControlador;
using Xunit;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.Tests
{
    public class ConfiguracaoTests
    {
        /// <summary>
        /// Starts the application as the terminal does, so the main screen is already on the stack
        /// beneath the screens each test opens.
        /// </summary>
        private static Terminal Ligado()
        {
            var terminal = new Terminal();
            terminal.Iniciar();
            return terminal;
        }

        [Fact]
        public async Task VelocidadeDeTrabalhoEGuardadaERelida()
        {
            var terminal = Ligado();
            var (tela, execucao) = terminal.Abrir<ConfigurarVelocidadeDeTrabalhoViewModel>();
            tela.NumVelocidadeTeoricaDeTrabalho = 8.5f;
            tela.BtnConfirmar.Execute(null);
            await execucao;

            // The field is cleared and the screen is opened again on the same instance. Only a
            // reload from what was saved brings 8.5 back, so the assertion fails if the confirm
            // did not store it.
            tela.NumVelocidadeTeoricaDeTrabalho = 0f;
            terminal.Abrir<ConfigurarVelocidadeDeTrabalhoViewModel>();

            Assert.Equal(8.5f, tela.NumVelocidadeTeoricaDeTrabalho);
        }

        [Fact]
        public async Task NivelDeAlarmeDoTanqueEGuardadoNoControlador()
        {
            var terminal = Ligado();
            var (tela, execucao) = terminal.Abrir<ConfigurarTanqueProdutoViewModel>();
            tela.NumProdutoNivelDeAlarme = 800f;
            tela.BtnConfirmar.Execute(null);
            await execucao;

            // Reads the device back through the bus rather than from the screen, with the
            // session's device identity passed for both identity arguments. This proves that the
            // alarm level reached the controller's parameters.
            var guardado = await RepositorioDispositivoControlandoFertil.Obter(terminal.Bus, terminal.Sessao.Identidade.IdentidadeDispositivo, terminal.Sessao.Identidade.IdentidadeDispositivo, IdentidadeTipoControladorFertil.Fertil);

            Assert.True(guardado.TryGetValue(out var dispositivo, out _));
            Assert.Equal(800f, dispositivo.Parametros.NivelAlarmeTanqueProdutoUm);

            // Reopening must then refill the cleared field from the stored parameters.
            tela.NumProdutoNivelDeAlarme = 0f;
            terminal.Abrir<ConfigurarTanqueProdutoViewModel>();
            Assert.Equal(800f, tela.NumProdutoNivelDeAlarme);
        }

        [Fact]
        public async Task AntenaConfirmadaGuardaAVelocidadeDeTrabalho()
        {
            var terminal = Ligado();
            // The antenna screen is opened and left once before the speed changes, so any settings
            // it read then predate 9.5. The final assertion shows that confirming it later does
            // not put an older working speed back.
            var (antena, execucaoAntena) = terminal.Abrir<ConfigurarAntenaViewModel>();
            antena.BtnVoltar.Execute(null);
            await execucaoAntena;
            var (velocidade, execucaoVelocidade) = terminal.Abrir<ConfigurarVelocidadeDeTrabalhoViewModel>();
            velocidade.NumVelocidadeTeoricaDeTrabalho = 9.5f;
            velocidade.BtnConfirmar.Execute(null);
            await execucaoVelocidade;

            (antena, execucaoAntena) = terminal.Abrir<ConfigurarAntenaViewModel>();
            antena.ParametroNomeDaPortaSerial = "COM2";
            antena.BtnConfirmar.Execute(null);
            await execucaoAntena;
            // Reopening reloads the speed screen into the instance held as velocidade, which is
            // the one asserted on.
            terminal.Abrir<ConfigurarVelocidadeDeTrabalhoViewModel>();

            Assert.Equal(9.5f, velocidade.NumVelocidadeTeoricaDeTrabalho);
        }

        [Fact]
        public async Task EncherTanqueInformaAQuantidadeAoControlador()
        {
            var terminal = Ligado();
            var (tela, execucao) = terminal.Abrir<EncherTanqueViewModel>();
            // The tank is completed through the screen's own task before the confirm, and the
            // machine then reports 6500 for product 1.
            await tela.TaskCompletarTanque();
            tela.BtnConfirmar.Execute(null);
            await execucao;

            terminal.Maquina.Velocidade = 0f;

            Assert.Equal(6500f, terminal.Fertil.Indicadores.QuantidadeProduto1);
        }

        /// <summary>
        /// Confirming runs the motor and consumes product: 5000 drops by 50 times 0.5, to 4975.
        /// Cancelling leaves the 5000 untouched.
        /// </summary>
        [Theory]
        [InlineData(OpcoesAvisoSistema.Confirmar, 5000f - 50 * 0.5f)]
        [InlineData(OpcoesAvisoSistema.Cancelar, 5000f)]
        public async Task TesteDeCalibracaoGiraOMotorDaMaquinaSeConfirmado(OpcoesAvisoSistema resposta, float quantidade)
        {
            var terminal = Ligado();
            var (tela, _) = terminal.Abrir<TesteDeCalibracaoSecaoViewModel>();

            // The test task is started without awaiting because it waits on the system warning it
            // pushes. Awaiting it before ResponderAviso would leave it waiting on a warning that
            // nothing answers.
            var teste = tela.TaskBtnAlertaCalibracao();
            terminal.ResponderAviso(resposta);
            await teste;

            Assert.Equal(quantidade, terminal.Fertil.Indicadores.QuantidadeProduto1);
            Assert.Empty(terminal.Mensagens.Messages);
        }

        /// <summary>
        /// With the machine's top motor speed set to 140, a request of 1000 that is confirmed
        /// reaches only 140, and a cancel leaves the real rpm at 0. A request of 0 is refused with
        /// a message naming the parameter and the test. An empty recusa marks the cases where no
        /// refusal is expected.
        /// </summary>
        [Theory]
        [InlineData(1000f, OpcoesAvisoSistema.Confirmar, 140f, "")]
        [InlineData(1000f, OpcoesAvisoSistema.Cancelar, 0f, "")]
        [InlineData(0f, OpcoesAvisoSistema.Confirmar, 0f, "ParametroInvalido")]
        public async Task TesteDeRpmMostraORpmAlcancadoOuARecusaDaMaquina(float rpmPedido, OpcoesAvisoSistema resposta, float rpmReal, string recusa)
        {
            var terminal = Ligado();
            terminal.Maquina.RpmMaximoMotor = 140f;
            var (tela, _) = terminal.Abrir<TesteDeRpmMaximoSecaoViewModel>();
            tela.TesteRpmMaximo = rpmPedido;

            var teste = tela.TaskBtnAlertaRpm();
            terminal.ResponderAviso(resposta);
            await teste;

            if (recusa.Length == 0)
            {
                Assert.Equal(rpmReal, tela.TesteRpmReal);
                Assert.Empty(terminal.Mensagens.Messages);
            }
            else
            {
                Assert.Contains(terminal.Mensagens.Messages, m => m.Contains(recusa) && m.Contains("Teste RPM Maximo"));
            }
        }

        [Fact]
        public async Task CalibracaoDepoisDoTesteDeRpmGuardaORpmAlcancado()
        {
            var terminal = Ligado();
            var (rpm, _) = terminal.Abrir<TesteDeRpmMaximoSecaoViewModel>();
            // 90 rpm is reached in the rpm test, and a collected weight of 30 is then confirmed in
            // the calibration. The maximum at speed 10 comes out as 270 instead of the 300 of the
            // untouched table in the next test, so the evaluation reflects these stored results.
            rpm.TesteRpmMaximo = 90f;
            var teste = rpm.TaskBtnAlertaRpm();
            terminal.ResponderAviso(OpcoesAvisoSistema.Confirmar);
            await teste;

            var (peso, execucao) = terminal.Abrir<TesteDeCalibracaoSecaoViewModel>();
            peso.NumPesoTotalColetado = 30f;
            peso.BtnConfirmar.Execute(null);
            await execucao;
            var (avaliacao, _) = terminal.Abrir<AvaliarCalibracaoSecaoViewModel>();

            Assert.Equal(270f.ToString(), avaliacao.ListadeAvaliarCalibracaoDataGrid.Single(l => l.Velocidade == "10").Maxima);
        }

        [Fact]
        public void AvaliacaoDaCalibracaoPreencheATabelaDeDoses()
        {
            var terminal = Ligado();
            var (tela, _) = terminal.Abrir<AvaliarCalibracaoSecaoViewModel>();

            Assert.Equal(new[] { "7", "8", "9", "10", "11", "12", "13" }, tela.ListadeAvaliarCalibracaoDataGrid.Select(l => l.Velocidade));
            var aDez = tela.ListadeAvaliarCalibracaoDataGrid.Single(l => l.Velocidade == "10");
            Assert.Equal(300f.ToString(), aDez.Maxima);
            // The expected values are formatted with float.ToString in the current culture rather
            // than written as string literals, so a culture with a comma decimal separator does
            // not break the match for values such as 12.5.
            Assert.Equal(12.5f.ToString(), aDez.Minima);
        }

        [Fact]
        public async Task TelaDeAlarmesListaOsAlarmesDaMaquina()
        {
            var terminal = Ligado();
            // The alarm screen is opened and left once before any alarm exists, so the later opens
            // must load the list again rather than show what was read the first time.
            var (antes, execucao) = terminal.Abrir<AlarmeViewModel>();
            antes.BtnVoltar.Execute(null);
            await execucao;
            // A dose of 5000 is sent to the controller and the machine moves at 10, which the test
            // expects to raise exactly one alarm, "Dose acima da capacidade", carrying the value
            // 5000.
            terminal.Fertil.ComandoAtual.DoseProduto1 = 5000f;
            terminal.Fertil.ComandoAlterarComando.Execute(null);
            terminal.Maquina.Velocidade = 10f;
            terminal.Fertil.ComandoAlterarStatus.Execute(null);

            // The screen is opened and left once more without awaiting, then opened again.
            // Assert.Single on both lists shows that repeated opens do not add the same alarm
            // twice.
            terminal.Abrir<AlarmeViewModel>().Tela.BtnVoltar.Execute(null);
            var (tela, _) = terminal.Abrir<AlarmeViewModel>();

            var alarme = Assert.Single(tela.ItemsTabelaConfiguracao);
            Assert.StartsWith("Dose acima da capacidade", alarme.Nome);
            Assert.Equal(5000f, alarme.Valor);
            Assert.Equal(alarme.Nome, Assert.Single(tela.Ultimos).Nome);
        }
    }
}
