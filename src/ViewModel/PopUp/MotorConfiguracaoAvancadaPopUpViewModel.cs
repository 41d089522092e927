/*
 * Drives a pop-up that opens one of three motor configuration presenters: control, pulses or
 * address. Each route first copies this pop-up's Produto into the chosen child's model, marks its
 * button as pressed, pops this pop-up, runs the child presenter, restores the button to normal and
 * then finishes with Void.Value. Produto is the only data that flows from here to a child. The
 * caller sets Produto before a route is pressed; otherwise the child receives its default of zero.
 * Back pops and finishes, and confirm returns at once.
 */
using System.Threading.Tasks;
using System.Windows.Input;

using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    public class MotorConfiguracaoAvancadaPopUpViewModel :
        ModeloApresentacao<Void, Void>
    {
        /// <summary>
        /// Product number forwarded to whichever configuration presenter is opened. Nothing in this
        /// class resets it after a route runs.
        /// </summary>
        private int produto;
        /// <summary>
        /// Visual states of the three route buttons. Each is switched to Pressionado only while its
        /// own route is running.
        /// </summary>
        private EstadosDoBotao estadoBtnControle;
        private EstadosDoBotao estadoBtnPulsos;
        private EstadosDoBotao estadoBtnEndereco;
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnControle;
        private readonly SynchronizedCommand comandoBtnPulsos;
        private readonly SynchronizedCommand comandoBtnEndereco;
        /// <summary>
        /// Wraps each private task in a SynchronizedCommand and keeps the three child presenters.
        /// The route tasks later write Produto into the children's models and pass them to
        /// RunAsync.
        /// </summary>
        public MotorConfiguracaoAvancadaPopUpViewModel(Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            PresenterBase<ConfiguracaoDeControleViewModel, Void, Void> configuracaoDeControle,
            PresenterBase<ConfiguracaoDePulsosViewModel, Void, Void> configuracaoDePulsos,
            PresenterBase<ConfiguracaoDeEnderecoViewModel, Void, Void> configuracaoDeEndereco)
            : base(bus, messageDialog, navigationController)
        {
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            comandoBtnControle = new SynchronizedCommand(TaskBtnControle);
            comandoBtnPulsos = new SynchronizedCommand(TaskBtnPulsos);
            comandoBtnEndereco = new SynchronizedCommand(TaskBtnEndereco);
            ConfiguracaoDeControle = configuracaoDeControle;
            ConfiguracaoDePulsos = configuracaoDePulsos;
            ConfiguracaoDeEndereco = configuracaoDeEndereco;
        }

        public PresenterBase<ConfiguracaoDeControleViewModel, Void, Void> ConfiguracaoDeControle { get; }
        public PresenterBase<ConfiguracaoDePulsosViewModel, Void, Void> ConfiguracaoDePulsos { get; }
        public PresenterBase<ConfiguracaoDeEnderecoViewModel, Void, Void> ConfiguracaoDeEndereco { get; }
        public int Produto
        {
            get => produto;
            set
            {
                // Equal values return early, so setting Produto from 3 to 3 raises no
                // notification, while a change from 3 to 4 raises one.
                if (produto == value) return;
                produto = value;
                OnPropertyChanged(nameof(Produto));
            }
        }
        public EstadosDoBotao ConfiguracaoEstadoBtnControle
        {
            get => estadoBtnControle;
            set
            {
                if (estadoBtnControle == value) return;
                estadoBtnControle = value;
                OnPropertyChanged(nameof(ConfiguracaoEstadoBtnControle));
            }
        }
        public EstadosDoBotao ConfiguracaoEstadoBtnPulsos
        {
            get => estadoBtnPulsos;
            set
            {
                if (estadoBtnPulsos == value) return;
                estadoBtnPulsos = value;
                OnPropertyChanged(nameof(ConfiguracaoEstadoBtnPulsos));
            }
        }
        public EstadosDoBotao ConfiguracaoEstadoBtnEndereco
        {
            get => estadoBtnEndereco;
            set
            {
                if (estadoBtnEndereco == value) return;
                estadoBtnEndereco = value;
                OnPropertyChanged(nameof(ConfiguracaoEstadoBtnEndereco));
            }
        }
        public ICommand BtnControle
        {
            get => comandoBtnControle;
        }
        public ICommand BtnPulsos
        {
            get => comandoBtnPulsos;
        }
        public ICommand BtnEndereco
        {
            get => comandoBtnEndereco;
        }
        public override ICommand BtnConfirmar
        {
            get => comandoBtnConfirmar;
        }
        public override ICommand BtnVoltar
        {
            get => comandoBtnVoltar;
        }
        /// <summary>
        /// Produto is written into the child model before anything else. If Produto is 2, the
        /// control configuration model holds 2 by the time RunAsync starts. After that come the
        /// pressed state, the pop, the run, the reset to Normal and Finish. A throw from either
        /// navigation call leaves the button Pressionado and skips Finish.
        /// </summary>
        private async Task TaskBtnControle()
        {
            ConfiguracaoDeControle.ModeloApresentacao.Produto = Produto;
            ConfiguracaoEstadoBtnControle = EstadosDoBotao.Pressionado;
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(ConfiguracaoDeControle).WithSync();
            ConfiguracaoEstadoBtnControle = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }
        /// <summary>
        /// Same sequence as the control route, for the pulse configuration presenter. Produto is
        /// copied on every press, so the child model always gets the current value.
        /// </summary>
        private async Task TaskBtnPulsos()
        {
            ConfiguracaoDePulsos.ModeloApresentacao.Produto = Produto;
            ConfiguracaoEstadoBtnPulsos = EstadosDoBotao.Pressionado;
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(ConfiguracaoDePulsos).WithSync();
            ConfiguracaoEstadoBtnPulsos = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }
        /// <summary>
        /// Same sequence again, for the address configuration presenter. Only
        /// ConfiguracaoEstadoBtnEndereco changes here, so the other two buttons keep their states.
        /// </summary>
        private async Task TaskBtnEndereco()
        {
            ConfiguracaoDeEndereco.ModeloApresentacao.Produto = Produto;
            ConfiguracaoEstadoBtnEndereco = EstadosDoBotao.Pressionado;
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(ConfiguracaoDeEndereco).WithSync();
            ConfiguracaoEstadoBtnEndereco = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }
        /// <summary>
        /// Completes at once, so confirm neither forwards Produto nor navigates.
        /// </summary>
        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }
        /// <summary>
        /// Back pops and finishes without writing Produto into any child model or changing a button
        /// state.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();
        }
    }
}
