/*
 * Drives a section calibration test. After the user confirms a warning, it asks the controller to
 * turn the product-one motor 50 times and animates a progress bar. It then turns the weight the
 * user collected into a per-turn calibration value and saves it on the controller parameters.
 * TaskBtnAlertaCalibracao starts the run, TaskBtnPararCalibracao stops the bar through the shared
 * IsTaskEncherTanqueNaoProcessando flag, and BtnConfirmar writes the result and leaves the screen.
 * ConfiguracaoFertil must hold a controller model, since every controller action reads identity
 * and parameters from it.
 */
using System;
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Aplicacao.Login.Apresentacao.AvisoSistema;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.DispositivosControlando;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.Mensagens.Fertil;
using Solribex.Maquina.Controladores.Mensagens.Controladores;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Controladores.Mensagens.ModuloFertil.Controle;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Teste
{
    public class TesteDeCalibracaoSecaoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly Factory<AvisoSistemaPresenter> fabricaAvisoSistemaPresenter;
        private double capacidadePresenteNoTanque;
        private double barraDeProgressoValorAtual;
        private bool isTaskEncherTanqueNaoProcessando;
        private ConfiguracaoFertil _ConfiguracaoFertil;
        private float _NumPesoTotalColetado;
        private EstadosDoBotao _CalibrarPressionado;
        private SynchronizedCommand _BtnConfirmarCommand;
        private SynchronizedCommand _BtnVoltarCommand;

        public TesteDeCalibracaoSecaoViewModel(Bus bus, NavigationController navigationController, MessageDialog messageDialog, ConfiguracaoFertil configuracaoFertil, Factory<AvisoSistemaPresenter> fabricaAvisoSistemaPresenter) : base(bus, messageDialog, navigationController)
        {
            this.fabricaAvisoSistemaPresenter = fabricaAvisoSistemaPresenter;
            // Each command wraps a private task that ends by popping this view model from the
            // navigation stack.
            BtnConfirmar = new SynchronizedCommand(async () => await TaskBtnConfirmar());
            BtnVoltar = new SynchronizedCommand(async () => await TaskBtnVoltar());

            // Assigned through the property so that the equality check and the change notification
            // apply.
            ConfiguracaoFertil = configuracaoFertil;

            // Sets the starting state: an empty bar and the flag that allows filling. The tank
            // capacity of 6500 is written only here, because its setter is private and this
            // constructor is its only caller.
            BarraDeProgressoValorAtual = 0;
            IsTaskEncherTanqueNaoProcessando = true;
            CapacidadePresenteNoTanque = 6500;
        }

        public ConfiguracaoFertil ConfiguracaoFertil
        {
            get => _ConfiguracaoFertil;
            set
            {
                if (Equals(_ConfiguracaoFertil, value))
                    return;
                _ConfiguracaoFertil = value;
                OnPropertyChanged(nameof(ConfiguracaoFertil));
            }
        }

        public float NumPesoTotalColetado
        {
            get => _NumPesoTotalColetado;
            set
            {
                if (_NumPesoTotalColetado == value)
                    return;
                _NumPesoTotalColetado = value;
                OnPropertyChanged(nameof(NumPesoTotalColetado));
            }
        }

        public double CapacidadePresenteNoTanque
        {
            get
            {
                return capacidadePresenteNoTanque;
            }
            private set
            {
                capacidadePresenteNoTanque = value;
            }
        }

        /// <summary>
        /// The private setter raises no PropertyChanged, so a bar bound to this value refreshes
        /// only when something raises the event by name, as TaskBtnPararCalibracao does.
        /// </summary>
        public double BarraDeProgressoValorAtual
        {
            get
            {
                return barraDeProgressoValorAtual;
            }
            private set
            {
                barraDeProgressoValorAtual = value;
            }
        }

        /// <summary>
        /// Shared stop flag. EncherBarraProgresso checks it before each step, and
        /// TaskBtnPararCalibracao clears it to end the loop early; true means the bar may keep
        /// filling.
        /// </summary>
        public bool IsTaskEncherTanqueNaoProcessando
        {
            get
            {
                return isTaskEncherTanqueNaoProcessando;
            }
            set
            {
                if (isTaskEncherTanqueNaoProcessando != value)
                {
                    isTaskEncherTanqueNaoProcessando = value;
                    OnPropertyChanged(nameof(IsTaskEncherTanqueNaoProcessando));
                }
            }
        }

        public EstadosDoBotao CalibrarPressionado
        {
            get => _CalibrarPressionado;
            set
            {
                if (_CalibrarPressionado == value)
                    return;
                _CalibrarPressionado = value;
                OnPropertyChanged(nameof(CalibrarPressionado));
            }
        }

        public SynchronizedCommand BtnConfirmar
        {
            get => _BtnConfirmarCommand;
            set
            {
                if (Equals(_BtnConfirmarCommand, value))
                    return;
                _BtnConfirmarCommand = value;
                OnPropertyChanged(nameof(BtnConfirmar));
            }
        }

        public SynchronizedCommand BtnVoltar
        {
            get => _BtnVoltarCommand;
            set
            {
                if (Equals(_BtnVoltarCommand, value))
                    return;
                _BtnVoltarCommand = value;
                OnPropertyChanged(nameof(BtnVoltar));
            }
        }



        /// <summary>
        /// Runs in this order: warning dialog, an early return with no side effects unless the user
        /// picks Confirmar, the weight command, an error dialog on a non-Ok result, then the bar
        /// fill. The bar still runs after an error result, because only the dialog depends on that
        /// result.
        /// </summary>
        public async Task TaskBtnAlertaCalibracao()
        {
            // Acordar o pré-aviso
            AvisoSistemaPresenter avisoSistemaPresenter = this.fabricaAvisoSistemaPresenter.Create();
            ResultadoAvisoSistema resultadoAviso = await NavigationController.PushAsync<ModeloApresentacaoAvisoSistema, EntradaAvisoSistema, ResultadoAvisoSistema>(avisoSistemaPresenter,
                                new EntradaAvisoSistema(TipoAvisoSistema.Aviso, "Atenção!", "Evite acidentes com o sistema dosador! Prepare o recipiente para coletar o produto. Quer dar 50 voltas no motor e iniciar a Calibração ?"));
            if (resultadoAviso.OpcaoSelecionada is not OpcoesAvisoSistema.Confirmar)
                return;

            // The 50 matches both the number of turns the warning text announces and the divisor
            // in TaskBtnConfirmar; changing one without the others makes the stored calibration
            // wrong. RpmLimiteMaximoP1 is read with .Value, so a missing limit throws
            // InvalidOperationException before anything is sent.
            ComandoFertilPeso comando = new ComandoFertilPeso(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeDispositivo, ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade, 1,
                ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Parametros.RpmLimiteMaximoP1.Value, 50, EnumProduto.Um);

            AvisosControlador aviso = await Bus.Send(comando);

            //Resultado
            if (aviso != AvisosControlador.Ok)
                _ = await MessageDialog.ShowAsync(aviso.ToString(), "Ocorreu um erro - Teste Peso", EventLevel.Error);


            // Re-arms the flag so that a bar stopped in an earlier run can fill again.
            IsTaskEncherTanqueNaoProcessando = true;
            await EncherBarraProgresso();
        }
        public async Task EncherBarraProgresso()
        {
            // Steps through i = 1, 2, ... 100, which makes one hundred assignments. Task.Yield
            // between steps hands control back, so the stop command can clear the flag partway
            // through the fill.
            for (double i = 1; i <= 100; i += 1)
            {
                if (!(IsTaskEncherTanqueNaoProcessando))
                {
                    break;
                }
                BarraDeProgressoValorAtual = i;
                await Task.Yield();
            }
        }
        /// <summary>
        /// Completes synchronously. The named event for BarraDeProgressoValorAtual is needed
        /// because its setter raises none. The explicit IsTaskEncherTanqueNaoProcessando event
        /// repeats the one the setter already raised if the flag was true.
        /// </summary>
        public Task TaskBtnPararCalibracao()
        {
            IsTaskEncherTanqueNaoProcessando = false;
            OnPropertyChanged("BarraDeProgressoValorAtual");
            OnPropertyChanged("IsTaskEncherTanqueNaoProcessando");
            return Task.CompletedTask;
        }

        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Example: a collected weight of 250 divided by 50 turns stores 5 as CalibracaoProdutoUm,
        /// and a weight of 0 stores 0. The edited parameters are then sent through
        /// ComandoAlteraParametro with a null argument before the screen is popped.
        /// </summary>
        private async Task TaskBtnConfirmar()
        {
            ConfiguracaoFertil.ModeloAplicacaoControladorFertil.ParametrosEditavel.CalibracaoProdutoUm = (this.NumPesoTotalColetado/50);
            ConfiguracaoFertil.ModeloAplicacaoControladorFertil.ComandoAlteraParametro.Execute(null);
           
            _ = await NavigationController.PopAsync(this);
        }

        /// <summary>
        /// Leaves the screen without touching the calibration parameters.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            _ = await NavigationController.PopAsync(this);
        }
    }
}
