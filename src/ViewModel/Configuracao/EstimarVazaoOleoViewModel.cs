/*
 * Screen for estimating hydraulic oil flow from the motor's maximum RPM and displacement. It
 * offers a list of motor sizes with one selected, plus three info buttons that each open a system
 * notice explaining one value. Each info button marks its own state Pressionado, creates a fresh
 * notice presenter from the injected factory, pushes it and waits for it to close, then sets the
 * state back to Normal. Confirm and back both only pop the screen. Neither computes a flow nor
 * stores the selected size.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Login.Apresentacao.AvisoSistema;
using Solribex.Framework.Aplicacao.Messaging;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{ 
    public class EstimarVazaoOleoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        /// <summary>
        /// Called once per info-button press, so every notice gets its own presenter and none is
        /// reused.
        /// </summary>
        private readonly Factory<AvisoSistemaPresenter> fabricaAvisoSistemaPresenter;
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar; 
        private readonly SynchronizedCommand comandoBtnAvisoInformacaoValorRpm;
        private readonly SynchronizedCommand comandoBtnAvisoInformacaoCilindrada;
        private readonly SynchronizedCommand comandoBtnAvisoInformacaoVazaoDeOleo;

        public EstimarVazaoOleoViewModel(Bus bus, NavigationController navigationController, MessageDialog messageDialog, Factory<AvisoSistemaPresenter> fabricaAvisoSistemaPresenter) : base(bus, messageDialog, navigationController)
        {
            this.fabricaAvisoSistemaPresenter = fabricaAvisoSistemaPresenter;
            comandoBtnConfirmar = new SynchronizedCommand(this.TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(this.TaskBtnVoltar);
            comandoBtnAvisoInformacaoValorRpm = new SynchronizedCommand(this.TaskBtnAvisoInformacaoValorRpm);
            comandoBtnAvisoInformacaoCilindrada = new SynchronizedCommand(this.TaskBtnAvisoInformacaoCilindrada);
            comandoBtnAvisoInformacaoVazaoDeOleo = new SynchronizedCommand(this.TaskBtnAvisoInformacaoVazaoDeOleo);
            // Fixed choice of motor sizes offered to the view; 32, 50, 80 and 100 are its only
            // entries.
            this.ListaDeMotorHidraulico = new ObservableCollection<int>();

            ListaDeMotorHidraulico.Add(32);
            ListaDeMotorHidraulico.Add(50);
            ListaDeMotorHidraulico.Add(80);
            ListaDeMotorHidraulico.Add(100);

            // Assigns the field directly, so no change notification is raised; the default is 100,
            // the last entry in the list.
            this.motorHidraulicoSelecionado = 100;
        }
        #region [ PROPRIEDADES ]
        public ObservableCollection<int> ListaDeMotorHidraulico { get; }

        private int motorHidraulicoSelecionado;

        /// <summary>
        /// Selected motor size; the setter accepts any int, not only values from
        /// ListaDeMotorHidraulico.
        /// </summary>
        public int MotorHidraulicoSelecionado
        {
            get => motorHidraulicoSelecionado;
            set
            {
                if (this.motorHidraulicoSelecionado == value)
                    return;

                this.motorHidraulicoSelecionado = value;
                OnPropertyChanged(nameof(this.MotorHidraulicoSelecionado));
            }
        }
        #endregion

        #region [ ESTADO BOTOES ]

        #region [ BOTAO INFOR VALOR RPM ]
        /// <summary>
        /// Pressed state of the RPM info button; it is Pressionado while its notice is open. The
        /// two regions below do the same for the other two buttons.
        /// </summary>
        private EstadosDoBotao estadoBotaoInforValorRpm;

        public EstadosDoBotao InforValorRpmPressionado
        {
            get => estadoBotaoInforValorRpm;
            set
            {
                if (estadoBotaoInforValorRpm == value)
                    return;
                estadoBotaoInforValorRpm = value;
                OnPropertyChanged(nameof(InforValorRpmPressionado));
            }
        }
        #endregion

        #region [ BOTAO INFOR CILINDRADA ]
        private EstadosDoBotao estadoBotaoInforCilindrada;

        public EstadosDoBotao InforCilindradaPressionado
        {
            get => estadoBotaoInforCilindrada;
            set
            {
                if (estadoBotaoInforCilindrada == value)
                    return;
                estadoBotaoInforCilindrada = value;
                OnPropertyChanged(nameof(InforCilindradaPressionado));
            }
        }
        #endregion

        #region [ BOTAO INFOR VAZAO DO OLEO ]
        private EstadosDoBotao estadoBotaoInforVazaoOleo;

        public EstadosDoBotao InforVazaoPressionado
        {
            get => estadoBotaoInforVazaoOleo;
            set
            {
                if (estadoBotaoInforVazaoOleo == value)
                    return;
                estadoBotaoInforVazaoOleo = value;
                OnPropertyChanged(nameof(InforVazaoPressionado));
            }
        }
        #endregion
        #endregion

        #region [ COMANDOS ]
        public ICommand BtnConfirmar => this.comandoBtnConfirmar;

        public ICommand BtnVoltar => this.comandoBtnVoltar;

        public ICommand BtnAvisoInformacaoValorRpm => this.comandoBtnAvisoInformacaoValorRpm;

        public ICommand BtnAvisoInformacaoCilindrada => this.comandoBtnAvisoInformacaoCilindrada;
        
        public ICommand BtnAvisoInformacaoVazaoDeOleo => this.comandoBtnAvisoInformacaoVazaoDeOleo;
        #endregion

        #region [ METODOS ]

        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Pops the screen just as TaskBtnVoltar does; neither reads MotorHidraulicoSelecionado.
        /// </summary>
        private async Task TaskBtnConfirmar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }

        private async Task TaskBtnVoltar()
        { 
            await this.NavigationController.PopAsync(this).WithSync();
        }

        /// <summary>
        /// The pressed state is set before the notice is pushed and reset only after the awaited
        /// push completes, so the button stays marked while the notice is open. If the push throws,
        /// the reset is skipped and the state stays Pressionado.
        /// </summary>
        private async Task TaskBtnAvisoInformacaoValorRpm()
        { 
            this.InforValorRpmPressionado = EstadosDoBotao.Pressionado;
            var avisoSistemaPresenter = fabricaAvisoSistemaPresenter.Create(); 
           
            // All three info buttons use TipoAvisoSistema.Perigo with the title "Informação"; only
            // the message text differs, and the three trailing empty strings are passed as they
            // are.
            await this.NavigationController.PushAsync<ModeloApresentacaoAvisoSistema, EntradaAvisoSistema, ResultadoAvisoSistema>(avisoSistemaPresenter,
                new EntradaAvisoSistema(TipoAvisoSistema.Perigo, "Informação", "Valor de RPM do motor hidráulico registrado durante o teste de RPM máximo. Ele limita a Dose máxima da aplicação.", "", "", ""))
                .WithSync();

            this.InforValorRpmPressionado = EstadosDoBotao.Normal;
        }

        /// <summary>
        /// Same sequence as the RPM button, with its own pressed state and the displacement notice
        /// text.
        /// </summary>
        private async Task TaskBtnAvisoInformacaoCilindrada()
        { 
            this.InforCilindradaPressionado = EstadosDoBotao.Pressionado;
            var avisoSistemaPresenter = fabricaAvisoSistemaPresenter.Create(); 
           
            await this.NavigationController.PushAsync<ModeloApresentacaoAvisoSistema, EntradaAvisoSistema, ResultadoAvisoSistema>(avisoSistemaPresenter,
                new EntradaAvisoSistema(TipoAvisoSistema.Perigo, "Informação", "Informe o tamanho, em cilintradas (cm³ ou cc), do motor hidráulico que está sendo utilizado para controlador a aplicação.", "", "", ""))
                .WithSync();

            this.InforCilindradaPressionado = EstadosDoBotao.Normal;
        }
        
        /// <summary>
        /// Same sequence again, with its own pressed state and the oil-flow notice text.
        /// </summary>
        private async Task TaskBtnAvisoInformacaoVazaoDeOleo()
        { 
            this.InforVazaoPressionado = EstadosDoBotao.Pressionado;
            var avisoSistemaPresenter = fabricaAvisoSistemaPresenter.Create(); 
           
            await this.NavigationController.PushAsync<ModeloApresentacaoAvisoSistema, EntradaAvisoSistema, ResultadoAvisoSistema>(avisoSistemaPresenter,
                new EntradaAvisoSistema(TipoAvisoSistema.Perigo, "Informação", "Vazão de óleo estimada com base no RPM máximo e no tamanho do motor hidráulico.", "", "", ""))
                .WithSync();

            this.InforVazaoPressionado = EstadosDoBotao.Normal;
        }
        #endregion
    }
}
