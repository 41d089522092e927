/*
 * Backs a screen that evaluates a fertilizer section's calibration: it fills a grid with minimum
 * and maximum dose rows for seven speeds around a test speed, and offers buttons that push child
 * screens. The constructor stores the configuration, wires each button to a SynchronizedCommand,
 * keeps the child factories and starts a first table load. When the run starts, OnRunStarting sets
 * Peso, loads the application device through the bus, then rebuilds the table so it can use that
 * device's test speed. Child presenters are built lazily on first use and reused afterwards, and
 * the shared esperar flag ignores button presses while another child push is still pending.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Teste;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloBase.DispositivosAplicativo;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.Aplicativos;
using Solribex.Maquina.Cadastro.DominioCapacidade.Mensagens.ModuloFertilizacao.DispositivoAplicativos;
using Solribex.Maquina.Controladores.Mensagens.Fertil;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Mensagens.ModuloCapacidade.DispositivosAplicativo;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Avaliacao
{
    /// <summary>
    /// Has no input or output of its own (Void, Void); everything it shows comes from the bus, the
    /// injected configuration and the child screens it pushes.
    /// </summary>
    public class AvaliarCalibracaoSecaoViewModel : ModeloApresentacaoBase<Void, Void>
    {

        /// <summary>
        /// Written unchanged into the fourth column of every grid row, whatever the speed or doses.
        /// </summary>
        private const string Calibracao = "Ok";

        /// <summary>
        /// Each factory is called at most once, the first time the matching lazy property below is
        /// read.
        /// </summary>
        private readonly Factory<PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void>> fabricaTesteDeCalibracaoSecao;
        private readonly Factory<PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void>> fabricaTesteDeRpmMaximoSecao;
        private readonly Factory<PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void>> fabricaConfigurarVelocidadeDeTrabalho;
        private readonly Factory<PresenterBase<DoseViewModel, Void, Void>> fabricaDoseTeorica;
        private readonly Factory<PresenterBase<TamanhoDasSecoesViewModel<object, object>, object, object>> fabricaTamanhoDasSecoes;

        /// <summary>
        /// Null until the matching property is first read; after that the same instance is pushed
        /// on every later press of its button.
        /// </summary>
        private PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void> testeDeCalibracaoSecao;
        private PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void> testeDeRpmMaximoSecao;
        private PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void> configurarVelocidadeDeTrabalho;
        private PresenterBase<DoseViewModel, Void, Void> doseTeorica;
        private PresenterBase<TamanhoDasSecoesViewModel<object, object>, object, object> tamanhoDasSecoes;

        public AvaliarCalibracaoSecaoViewModel(Bus bus,
                                                NavigationController navigationController,
                                                MessageDialog messageDialog,
                                                ConfiguracaoFertil configuracaoFertil,
                                                Factory<PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void>> fabricaTesteDeCalibracaoSecao,
                                                Factory<PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void>> fabricaTesteDeRpmMaximoSecao,
                                                Factory<PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void>> fabricaConfigurarVelocidadeDeTrabalho,
                                                Factory<PresenterBase<DoseViewModel, Void, Void>> fabricaDoseTeorica,
                                                Factory<PresenterBase<TamanhoDasSecoesViewModel<object, object>, object, object>> fabricaTamanhoDasSecoes) : base(bus, messageDialog, navigationController)
        {
            // Must be set before TaskObterTabela runs at the end of the constructor, because the
            // table request reads the controller identity from this configuration.
            ConfiguracaoFertil = configuracaoFertil;

            BtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            BtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            BtnTesteDeCalibracaoSecao = new SynchronizedCommand(TaskBtnTesteDeCalibracaoSecao);
            BtnTesteDeRpmMaximoSecao = new SynchronizedCommand(TaskBtnTesteDeRpmMaximoSecao);
            BtnConfigurarVelocidadeDeTrabalho = new SynchronizedCommand(TaskBtnConfigurarVelocidadeDeTrabalho);
            BtnDoseTeorica = new SynchronizedCommand(TaskBtnDoseTeorica);
            BtnTamanhoDasSecoes = new SynchronizedCommand(TaskBtnTamanhoDasSecoes);

            this.fabricaTesteDeCalibracaoSecao = fabricaTesteDeCalibracaoSecao;
            this.fabricaTesteDeRpmMaximoSecao = fabricaTesteDeRpmMaximoSecao;
            this.fabricaConfigurarVelocidadeDeTrabalho = fabricaConfigurarVelocidadeDeTrabalho;
            this.fabricaDoseTeorica = fabricaDoseTeorica;
            this.fabricaTamanhoDasSecoes = fabricaTamanhoDasSecoes;

            // Created once and never replaced (the property is getter-only), so a view bound to it
            // sees later Clear and Add calls instead of losing its binding.
            ListadeAvaliarCalibracaoDataGrid = new ObservableCollection<ValoresAvaliarCalibracaoDataGrid>();

            // Not awaited, so the constructor returns as soon as the load first awaits.
            // DispositivoAplicativo is still null here, so this load uses the default test speed
            // 10 and asks for speeds 7 to 13; OnRunStarting later loads again with the device's
            // own speed.
            TaskObterTabela();
        }

        /// <summary>
        /// Configuração do fertilizante
        /// </summary>
        public ConfiguracaoFertil ConfiguracaoFertil { get => configuracaoFertil; set => Set(ref configuracaoFertil, value); }
        private ConfiguracaoFertil configuracaoFertil;

        /// <summary>
        /// Valor do peso que aparecerá no datagrid
        /// </summary>
        public float Peso { get => peso; set => Set(ref peso, value); }
        private float peso;

        /// <summary>
        /// Lista do datagrid
        /// </summary>
        public ObservableCollection<ValoresAvaliarCalibracaoDataGrid> ListadeAvaliarCalibracaoDataGrid { get; }

        /// <summary>
        /// ViewModel de teste de calibração da seção
        /// </summary>
        public PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void> TesteDeCalibracaoSecao
        {
            get
            {
                // Lazy creation on first read; the same check appears in the four properties
                // below.
                if (testeDeCalibracaoSecao == null)
                    testeDeCalibracaoSecao = fabricaTesteDeCalibracaoSecao.Create();
                return testeDeCalibracaoSecao;
            }
        }

        /// <summary>
        /// ViewModel de teste de rpm máximo
        /// </summary>
        public PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void> TesteDeRpmMaximoSecao
        {
            get
            {
                if (testeDeRpmMaximoSecao == null)
                    testeDeRpmMaximoSecao = fabricaTesteDeRpmMaximoSecao.Create();
                return testeDeRpmMaximoSecao;
            }
        }

        /// <summary>
        /// ViewModel de configuração de velocidade de trabalho
        /// </summary>
        public PresenterBase<ConfigurarVelocidadeDeTrabalhoViewModel, Void, Void> ConfigurarVelocidadeDeTrabalho
        {
            get
            {
                if (configurarVelocidadeDeTrabalho == null)
                    configurarVelocidadeDeTrabalho = fabricaConfigurarVelocidadeDeTrabalho.Create();
                return configurarVelocidadeDeTrabalho;
            }
        }

        /// <summary>
        /// ViewModel de seleção da dose teórica
        /// </summary>
        public PresenterBase<DoseViewModel, Void, Void> DoseTeorica
        {
            get
            {
                if (doseTeorica == null)
                    doseTeorica = fabricaDoseTeorica.Create();
                return doseTeorica;
            }
        }

        /// <summary>
        /// ViewModel de configurar tamanho das seções
        /// </summary>
        public PresenterBase<TamanhoDasSecoesViewModel<object, object>, object, object> TamanhoDasSecoes
        {
            get
            {
                if (tamanhoDasSecoes == null)
                    tamanhoDasSecoes = fabricaTamanhoDasSecoes.Create();
                return tamanhoDasSecoes;
            }
        }

        /// <summary>
        /// Estado botão teste de calibração da seção
        /// </summary>
        public EstadosDoBotao ConfiguracaoEstadoBtnTesteDeCalibracaoSecao { get => estadoBtnTesteDeCalibracaoSecao; set => Set(ref estadoBtnTesteDeCalibracaoSecao, value); }
        private EstadosDoBotao estadoBtnTesteDeCalibracaoSecao;

        /// <summary>
        /// Estado botão teste de rpm máximo seção
        /// </summary>
        public EstadosDoBotao ConfiguracaoEstadoBtnTesteDeRpmMaximoSecao { get => estadoBtnTesteDeRpmMaximoSecao; set => Set(ref estadoBtnTesteDeRpmMaximoSecao, value); }
        private EstadosDoBotao estadoBtnTesteDeRpmMaximoSecao;

        /// <summary>
        /// Estado botão configuração de velocidade de trabalho
        /// </summary>
        public EstadosDoBotao ConfiguracaoEstadoBtnVelocidadeDeTrabalho { get => estadoConfiguracaoEstadoBtnVelocidadeDeTrabalho; set => Set(ref estadoConfiguracaoEstadoBtnVelocidadeDeTrabalho, value); }
        private EstadosDoBotao estadoConfiguracaoEstadoBtnVelocidadeDeTrabalho;

        /// <summary>
        /// Estado botão seleção de dose teórica
        /// </summary>
        public EstadosDoBotao ConfiguracaoEstadoBtnDoseTeorica { get => estadoConfiguracaoEstadoBtnDoseTeorica; set => Set(ref estadoConfiguracaoEstadoBtnDoseTeorica, value); }
        private EstadosDoBotao estadoConfiguracaoEstadoBtnDoseTeorica;

        /// <summary>
        /// Estado botão configurar tamanho das seções
        /// </summary>
        public EstadosDoBotao ConfiguracaoEstadoBtnTamanhoDasSecoes { get => estadoConfiguracaoEstadoBtnTamanhoDasSecoes; set => Set(ref estadoConfiguracaoEstadoBtnTamanhoDasSecoes, value); }
        private EstadosDoBotao estadoConfiguracaoEstadoBtnTamanhoDasSecoes;

        /// <summary>
        /// Botão confirmar
        /// </summary>
        public SynchronizedCommand BtnConfirmar { get => btnConfirmar; set => Set(ref btnConfirmar, value); }
        private SynchronizedCommand btnConfirmar;

        /// <summary>
        /// Botão voltar
        /// </summary>
        public SynchronizedCommand BtnVoltar { get => btnVoltar; set => Set(ref btnVoltar, value); }
        private SynchronizedCommand btnVoltar;

        /// <summary>
        /// Botão teste de calibração da seção
        /// </summary>
        public SynchronizedCommand BtnTesteDeCalibracaoSecao { get => btnTesteDeCalibracaoSecao; set => Set(ref btnTesteDeCalibracaoSecao, value); }
        private SynchronizedCommand btnTesteDeCalibracaoSecao;

        /// <summary>
        /// Botão teste de rpm máximo da seção
        /// </summary>
        public SynchronizedCommand BtnTesteDeRpmMaximoSecao { get => btnTesteDeRpmMaximoSecao; set => Set(ref btnTesteDeRpmMaximoSecao, value); }
        private SynchronizedCommand btnTesteDeRpmMaximoSecao;

        /// <summary>
        /// Botão configuração de velocidade de trabalho
        /// </summary>
        public SynchronizedCommand BtnConfigurarVelocidadeDeTrabalho { get => btnConfigurarVelocidadeDeTrabalho; set => Set(ref btnConfigurarVelocidadeDeTrabalho, value); }
        private SynchronizedCommand btnConfigurarVelocidadeDeTrabalho;

        /// <summary>
        /// Botão seleção de dose teórica
        /// </summary>
        public SynchronizedCommand BtnDoseTeorica { get => btnDoseTeorica; set => Set(ref btnDoseTeorica, value); }
        private SynchronizedCommand btnDoseTeorica;

        /// <summary>
        /// Botão configurar tamanho da seção
        /// </summary>
        public SynchronizedCommand BtnTamanhoDasSecoes { get => btnTamanhoDasSecoes; set => Set(ref btnTamanhoDasSecoes, value); }
        private SynchronizedCommand btnTamanhoDasSecoes;

        /// <summary>
        /// Dispositivo aplicativo
        /// </summary>
        public DispositivoAplicativo<ParametrosAplicativoFertilizacao> DispositivoAplicativo { get => dispositivoAplicativo; set => Set(ref dispositivoAplicativo, value); }
        private DispositivoAplicativo<ParametrosAplicativoFertilizacao> dispositivoAplicativo;


        /// <summary>
        /// True while no child push is in progress. Each button handler sets it false before its
        /// push and back to true after the awaited push completes, so a press on any of the five
        /// child buttons during that time does nothing.
        /// </summary>
        private bool esperar = true;

        /// <summary>
        /// Order matters: the device must be loaded before the table, because TaskObterTabela takes
        /// its centre speed from DispositivoAplicativo.
        /// </summary>
        protected override async Task OnRunStarting(Void input)
        {
            // Peso is the first product's calibration value times 50; for example a calibration of
            // 0.4 gives a Peso of 20.
            Peso = ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Parametros.CalibracaoProdutoUm.Value * 50;
            await TaskObterDispositivoAplicativo().WithSync();
            await TaskObterTabela().WithSync();
        }

        /// <summary>
        /// Nothing is released when the run finishes; cached child presenters and the grid rows
        /// stay in memory with this view model.
        /// </summary>
        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }


        private async Task TaskObterDispositivoAplicativo()
        {
            // The result holds either the device or a warning, and TryGetValue below picks between
            // them.
            var obter = await RepositorioDispositivoAplicativoFertilizacao.ObterOuInicializar(Bus, ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeDispositivo, ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeDispositivo).WithSync();
            if (obter.TryGetValue(out DispositivoAplicativo<ParametrosAplicativoFertilizacao> dispositivoAplicativo, out AvisosDispositivoAplicativo aviso))
            {
                // Set through the property so a bound view is notified of the new device.
                DispositivoAplicativo = dispositivoAplicativo;
            }
            else
            {
                // On failure the warning text is shown as an error dialog and
                // DispositivoAplicativo keeps its old value (null on a first run), so the
                // following table load falls back to speed 10.
                await MessageDialog.ShowAsync(aviso.ToString(), "Erro ao Obter DispositivoAplicativo", EventLevel.Error, MessageDialogResult.Ok).WithSync();
            }
        }

        private async Task TaskBtnConfirmar()
        {
            // Confirmar and Voltar both only pop this screen; neither sends or saves anything from
            // here.
            await NavigationController.PopAsync(this).WithSync();
        }

        private async Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync(this).WithSync();
        }

        private async Task TaskBtnTesteDeCalibracaoSecao()
        {
            // A press while another child push is pending falls through and is ignored; the same
            // guard appears in the other child buttons.
            if (esperar)
            {
                esperar = false;
                // The button shows Pressionado for as long as the awaited push is pending, then
                // returns to Normal.
                ConfiguracaoEstadoBtnTesteDeCalibracaoSecao = EstadosDoBotao.Pressionado;
                await NavigationController.PushAsync<TesteDeCalibracaoSecaoViewModel>(TesteDeCalibracaoSecao).WithSync();
                ConfiguracaoEstadoBtnTesteDeCalibracaoSecao = EstadosDoBotao.Normal;
                esperar = true;
            }
        }

        private async Task TaskBtnTesteDeRpmMaximoSecao()
        {
            if (esperar)
            {
                esperar = false;
                ConfiguracaoEstadoBtnTesteDeRpmMaximoSecao = EstadosDoBotao.Pressionado;
                // Pushes the cached rpm test presenter, created by the property on first press.
                await NavigationController.PushAsync<TesteDeRpmMaximoSecaoViewModel>(TesteDeRpmMaximoSecao).WithSync();
                ConfiguracaoEstadoBtnTesteDeRpmMaximoSecao = EstadosDoBotao.Normal;
                esperar = true;
            }
        }

        private async Task TaskObterTabela()
        {
            // The grid is centred on the device's test speed, or 10 when no device is loaded. The
            // loop steps by 1 from centre minus 3 to centre plus 3, giving seven speeds: a test
            // speed of 8 asks for 5 through 11, and a fractional speed such as 8.5 asks for 5.5
            // through 11.5.
            float velocidadeTeste = DispositivoAplicativo?.Parametros.VelocidadeTeoricaTeste ?? 10;
            // Clearing first keeps the constructor load and the OnRunStarting load from piling up
            // duplicate rows.
            ListadeAvaliarCalibracaoDataGrid.Clear();
            for (float i = velocidadeTeste-3; i <= velocidadeTeste+3; i++)
            {
                // Sends one ObterTabelaDoseMinimaMaxima request per speed to the controller and
                // awaits each before the next, so rows are added in ascending speed order.
                var tabela = await Bus.Send(new ObterTabelaDoseMinimaMaxima(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Controlador.Identidade, new KilometrePerHour(i))).WithSync();
                // A speed whose request fails is skipped without a message, so the grid can end up
                // with fewer than seven rows, or none.
                if (tabela.TryGetValue(out TabelaDoseMinimaMaxima tabelaDoseMinimaMaxima, out _))
                {
                    // The speed column uses the speed returned in the reply, not the loop value i;
                    // all four columns are stored as text.
                    ListadeAvaliarCalibracaoDataGrid.Add(new ValoresAvaliarCalibracaoDataGrid(tabelaDoseMinimaMaxima.Velocidade.Value.ToString(), tabelaDoseMinimaMaxima.DoseMinimo.ToString(), tabelaDoseMinimaMaxima.DoseMaximo.ToString(), Calibracao));
                }
            }
            await Task.CompletedTask;
        }

        private async Task TaskBtnConfigurarVelocidadeDeTrabalho()
        {
            if (esperar)
            {
                esperar = false;
                // Marks the working-speed button as pressed while its child screen is pushed.
                ConfiguracaoEstadoBtnVelocidadeDeTrabalho = EstadosDoBotao.Pressionado;
                await NavigationController.PushAsync<ConfigurarVelocidadeDeTrabalhoViewModel>(ConfigurarVelocidadeDeTrabalho).WithSync();
                ConfiguracaoEstadoBtnVelocidadeDeTrabalho = EstadosDoBotao.Normal;
                esperar = true;
            }
        }

        private async Task TaskBtnDoseTeorica()
        {
            if (esperar)
            {
                esperar = false;
                ConfiguracaoEstadoBtnDoseTeorica = EstadosDoBotao.Pressionado;
                // Pushes the cached theoretical dose presenter, created by the property on first
                // press.
                await NavigationController.PushAsync<DoseViewModel>(DoseTeorica).WithSync();
                ConfiguracaoEstadoBtnDoseTeorica = EstadosDoBotao.Normal;
                esperar = true;
            }
        }

        private async Task TaskBtnTamanhoDasSecoes()
        {
            if (esperar)
            {
                esperar = false;
                ConfiguracaoEstadoBtnTamanhoDasSecoes = EstadosDoBotao.Pressionado;
                // Unlike the other pushes, this one names the presenter's object input and output
                // types and passes 0 as the input.
                await NavigationController.PushAsync<TamanhoDasSecoesViewModel<object, object>, object, object>(TamanhoDasSecoes, 0).WithSync();
                ConfiguracaoEstadoBtnTamanhoDasSecoes = EstadosDoBotao.Normal;
                esperar = true;
            }
        }
    }
}
