/*
 * Runs a maximum-rpm test for a section. After the user confirms a warning, it sends the target
 * rpm in TesteRpmMaximo to the controller, reads the controlling device's product-one rpm limit
 * back into TesteRpmReal and animates a progress bar. TaskBtnAlertaRpm starts this sequence,
 * TaskBtnPararRpm stops the bar through the shared IsTaskEncherTanqueNaoProcessando flag, and a
 * separate command opens the oil flow estimation screen. Confirm and back both only pop this view
 * model, so nothing on this screen writes controller parameters. ConfiguracaoFertil must hold a
 * controller model with a device session, since every controller call reads identities from it.
 */
using System;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Aplicacao.Login.Apresentacao.AvisoSistema;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloBase.DispositivosControlando;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.DispositivosControlando;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.TiposAplicacao;
using Solribex.Maquina.Cadastro.DominioControlador.Mensagens.ModuloFertil.TiposControlador;
using Solribex.Maquina.Controladores.Mensagens.Fertil;
using Solribex.Maquina.Controladores.Mensagens.Controladores;
using Solribex.Maquina.Controladores.ModeloApresentacao.Aplicativos.Fertil;
using Solribex.Maquina.Controladores.Mensagens.ModuloFertil.Controle;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Teste
{
    public class TesteDeRpmMaximoSecaoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly Factory<AvisoSistemaPresenter> fabricaAvisoSistemaPresenter;
        private readonly Factory<PresenterBase<EstimarVazaoOleoViewModel, Void, Void>> fabricaEstimarVazaoOleo;
        /// <summary>
        /// Created on the first press of BtnConfigurarEstimarVazaoOleo and reused afterwards, so
        /// later visits push the same presenter instance with whatever state it kept.
        /// </summary>
        private PresenterBase<EstimarVazaoOleoViewModel, Void, Void> estimarVazaoOleo;
        private double capacidadePresenteNoTanque;
        private double barraDeProgressoValorAtual;
        private bool isTaskEncherTanqueNaoProcessando;
        private ConfiguracaoFertil _ConfiguracaoFertil;
        private float _TesteRpmReal;
        private EstadosDoBotao _TestePressionado;
        private EstadosDoBotao _EstimaVazaoOleoPressionado;
        private SynchronizedCommand _BtnConfirmarCommand;
        private SynchronizedCommand _BtnVoltarCommand;
        private SynchronizedCommand _BtnConfigurarEstimarVazaoOleoCommand;
        /// <summary>
        /// The target rpm that ComandoFertilRPM sends. It starts at 1000 and can be changed through
        /// the public setter before the test runs.
        /// </summary>
        private float _TesteRpmMaximo = 1000f;


        public TesteDeRpmMaximoSecaoViewModel(Bus bus, NavigationController navigationController, MessageDialog messageDialog, ConfiguracaoFertil configuracaoFertil, Factory<PresenterBase<EstimarVazaoOleoViewModel, Void, Void>> fabricaEstimarVazaoOleo, Factory<AvisoSistemaPresenter> fabricaAvisoSistemaPresenter) : base(bus, messageDialog, navigationController)
        {
            // Confirm and back run identical pop logic; the third command opens the oil flow
            // estimation screen.
            BtnConfirmar = new SynchronizedCommand(async () => await TaskBtnConfirmar());
            BtnVoltar = new SynchronizedCommand(async () => await TaskBtnVoltar());
            BtnConfigurarEstimarVazaoOleo = new SynchronizedCommand(async () => await TaskBtnConfigurarEstimarVazaoOleo());

            this.fabricaEstimarVazaoOleo = fabricaEstimarVazaoOleo;
            this.fabricaAvisoSistemaPresenter = fabricaAvisoSistemaPresenter;

            // Assigned through the property so that the equality check and the change notification
            // apply.
            ConfiguracaoFertil = configuracaoFertil;

            // The tank capacity of 6500 is written only here, because its setter is private.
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

        /// <summary>
        /// Holds the rpm limit read back from the device after a test, or NaN when the device
        /// reports no limit. Because NaN never equals itself, assigning NaN again still raises
        /// PropertyChanged.
        /// </summary>
        public float TesteRpmReal
        {
            get => _TesteRpmReal;
            set
            {
                if (_TesteRpmReal == value)
                    return;
                _TesteRpmReal = value;
                OnPropertyChanged(nameof(TesteRpmReal));
            }
        }

        public EstadosDoBotao TestePressionado
        {
            get => _TestePressionado;
            set
            {
                if (_TestePressionado == value)
                    return;
                _TestePressionado = value;
                OnPropertyChanged(nameof(TestePressionado));
            }
        }

        public EstadosDoBotao EstimaVazaoOleoPressionado
        {
            get => _EstimaVazaoOleoPressionado;
            set
            {
                if (_EstimaVazaoOleoPressionado == value)
                    return;
                _EstimaVazaoOleoPressionado = value;
                OnPropertyChanged(nameof(EstimaVazaoOleoPressionado));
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

        public SynchronizedCommand BtnConfigurarEstimarVazaoOleo
        {
            get => _BtnConfigurarEstimarVazaoOleoCommand;
            set
            {
                if (Equals(_BtnConfigurarEstimarVazaoOleoCommand, value))
                    return;
                _BtnConfigurarEstimarVazaoOleoCommand = value;
                OnPropertyChanged(nameof(BtnConfigurarEstimarVazaoOleo));
            }
        }

        public float TesteRpmMaximo
        {
            get => _TesteRpmMaximo;
            set
            {
                if (_TesteRpmMaximo == value)
                    return;
                _TesteRpmMaximo = value;
                OnPropertyChanged(nameof(TesteRpmMaximo));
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
        /// The setter is silent, so bound views learn of a new value only when PropertyChanged is
        /// raised by name, as TaskBtnPararRpm does.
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
        /// Shared stop flag: true lets EncherBarraProgresso keep stepping, and false ends the loop
        /// at its next check.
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


        #region Envios Mensagens

        /// <summary>
        /// Runs in this order: warning dialog, an early return unless Confirmar is chosen, the rpm
        /// command, the device read-back, then the bar fill. A non-Ok command result only shows an
        /// error dialog; the read-back and the bar still run.
        /// </summary>
        public async Task TaskBtnAlertaRpm()
        {
            // Acordar o pré-aviso
            AvisoSistemaPresenter avisoSistemaPresenter = this.fabricaAvisoSistemaPresenter.Create();
            ResultadoAvisoSistema resultadoAviso = await NavigationController.PushAsync<ModeloApresentacaoAvisoSistema, EntradaAvisoSistema, ResultadoAvisoSistema>(avisoSistemaPresenter,
                                new EntradaAvisoSistema(TipoAvisoSistema.Aviso, "Atenção!", "Evite acidentes com o sistema dosador! Prepare o recipiente para coletar o produto. Quer abrir a válvula ao máximo para Testar o RPM ?"));
            if (resultadoAviso.OpcaoSelecionada is not OpcoesAvisoSistema.Confirmar)
                return;

            // Uses the model's Identidade for both identity arguments, whereas the read-back below
            // uses the session identity.
            ComandoFertilRPM comando = new ComandoFertilRPM(ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade.IdentidadeDispositivo, ConfiguracaoFertil.ModeloAplicacaoControladorFertil.Identidade, TesteRpmMaximo,EnumProduto.Um);

            AvisosControlador aviso = await Bus.Send(comando);

            //Resultado
            if (aviso != AvisosControlador.Ok)
            {
                _ = await MessageDialog.ShowAsync(aviso.ToString(), "Ocorreu um erro - Teste RPM Maximo", EventLevel.Error);
            }

            // The session's IdentidadeDispositivo is passed for both identity arguments of Obter.
            // On failure the error dialog shows the device warning, and TesteRpmReal keeps its
            // previous value.
            Result<DispositivoControlando<ParametroTipoAplicacaoFertil>, Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.AvisosDispositivoControlando>
            disp = await RepositorioDispositivoControlandoFertil.Obter(Bus, ConfiguracaoFertil.ModeloAplicacaoControladorFertil.SessaoDoDispositivo.Identidade.IdentidadeDispositivo, ConfiguracaoFertil.ModeloAplicacaoControladorFertil.SessaoDoDispositivo.Identidade.IdentidadeDispositivo,
               IdentidadeTipoControladorFertil.Fertil);

            if (!disp.TryGetValue(out DispositivoControlando<ParametroTipoAplicacaoFertil> dispositivoControlando, out Solribex.Maquina.Mensagens.ModuloControlador.DispositivosControlando.AvisosDispositivoControlando avisosDispositivo))
            {
                _ = await MessageDialog.ShowAsync(avisosDispositivo.ToString(), "Ocorreu um erro - Dispositivo Controlando", EventLevel.Error);
            }
            else
            {
                // Example: a reported limit of 950 sets TesteRpmReal to 950, while a null limit
                // becomes NaN rather than 0.
                TesteRpmReal = dispositivoControlando.Parametros.RpmLimiteMaximoP1 ?? float.NaN;
            }

            // Re-arms the flag so that a bar stopped in an earlier run can fill again.
            IsTaskEncherTanqueNaoProcessando = true;
            await EncherBarraProgresso();
        }
        public async Task EncherBarraProgresso()
        {
            // Steps of 0.25 from 1 to 100 give 397 assignments (1 + 99 / 0.25 = 397). Because 0.25
            // is exact in binary, the running sum lands on 100 exactly and does not drift past it.
            // Task.Yield between steps lets the stop command run partway through the fill.
            for (double i = 1; i <= 100; i += 0.25)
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
        /// because its setter raises none.
        /// </summary>
        public Task TaskBtnPararRpm()
        {
            IsTaskEncherTanqueNaoProcessando = false;
            OnPropertyChanged("BarraDeProgressoValorAtual");
            OnPropertyChanged("IsTaskEncherTanqueNaoProcessando");
            return Task.CompletedTask;
        }
        #endregion

        #region BaseLógica

        /// <summary>
        /// Both lifecycle hooks complete at once, with no setup or teardown work.
        /// </summary>
        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }

        private async Task TaskBtnConfirmar()
        {
            _ = await NavigationController.PopAsync(this);
        }

        private async Task TaskBtnVoltar()
        {
            _ = await NavigationController.PopAsync(this);
        }

        /// <summary>
        /// The button state is Pressionado while the estimation screen is on the stack and goes
        /// back to Normal once PushAsync completes. If PushAsync throws, the state stays
        /// Pressionado.
        /// </summary>
        private async Task TaskBtnConfigurarEstimarVazaoOleo()
        {
            EstimaVazaoOleoPressionado = EstadosDoBotao.Pressionado;

            if (estimarVazaoOleo == null)
            {
                estimarVazaoOleo = fabricaEstimarVazaoOleo.Create();
            }

            _ = await NavigationController.PushAsync(estimarVazaoOleo);
            EstimaVazaoOleoPressionado = EstadosDoBotao.Normal;

        }
        #endregion
    }
}
