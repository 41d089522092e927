/*
 * Backs a motor menu pop-up whose buttons each lead to another screen. Every navigation button
 * follows one sequence: set its own button state to Pressionado, await a pop on the shared
 * NavigationController, await a push of the presenter injected for that button, set the state back
 * to Normal, then call Finish. The advanced-settings button also copies Produto into its target
 * presenter's model first, so the pushed screen starts with the product chosen here. Voltar pops
 * and finishes without pushing anything.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Avaliacao;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Teste;
using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    public class MotorRootPopUpViewModel : ModeloApresentacao<Void, Void>
    {
        #region comandos

        /// <summary>
        /// Each command wraps one private Task method from the Metodos region and is reached only
        /// through the ICommand properties below, including the overridden BtnConfirmar and
        /// BtnVoltar.
        /// </summary>
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnTesteCalibracao;

        private readonly SynchronizedCommand comandoBtnTesteRpmMaximo;
        private readonly SynchronizedCommand comandoBtnAvaliarCalibracao;
        private readonly SynchronizedCommand comandoBtnTesteDePesoSecao;
        private readonly SynchronizedCommand comandoBtnConfiguracaoAvancada;

        #endregion

        /// <summary>
        /// testeDeCalibracaoSecao and testeDePesoSecao have the same presenter type, so only their
        /// position in the argument list decides which screen each button opens; swapping them at
        /// the call site would swap the two buttons.
        /// </summary>
        public MotorRootPopUpViewModel(Bus bus, NavigationController navigationController,
            MessageDialog messageDialog, PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void> testeDeCalibracaoSecao,
            PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void> testeRpmMaximo,
            PresenterBase<AvaliarCalibracaoSecaoViewModel, Void, Void> avaliarCalibracaoSecao,
            PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void> testeDePesoSecao,
            PresenterBase<MotorConfiguracaoAvancadaPopUpViewModel, Void, Void> motorConfiguracaoAvancadaPopUp) : base(bus,
            messageDialog, navigationController)
        {
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            comandoBtnTesteCalibracao = new SynchronizedCommand(TaskBtnTesteCalibracao);
            comandoBtnTesteRpmMaximo = new SynchronizedCommand(TaskBtnTesteRpmMaximo);
            comandoBtnAvaliarCalibracao = new SynchronizedCommand(TaskBtnAvaliarCalibracao);
            comandoBtnTesteDePesoSecao = new SynchronizedCommand(TaskBtnTesteDePesoSecao);
            comandoBtnConfiguracaoAvancada = new SynchronizedCommand(TaskBtnConfiguracaoAvancada);

            // The presenters are stored once in get-only properties, so every click of a button
            // runs the same presenter instance again.
            TesteDeCalibracaoSecao = testeDeCalibracaoSecao;
            TesteRpmMaximo = testeRpmMaximo;
            AvaliarCalibracaoSecao = avaliarCalibracaoSecao;
            TesteDePesoSecao = testeDePesoSecao;
            MotorConfiguracaoAvancadaPopUp = motorConfiguracaoAvancadaPopUp;
        }

        public PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void> TesteDeCalibracaoSecao { get; }

        public PresenterBase<TesteDeRpmMaximoSecaoViewModel, Void, Void> TesteRpmMaximo { get; }
        public PresenterBase<AvaliarCalibracaoSecaoViewModel, Void, Void> AvaliarCalibracaoSecao { get; }
        public PresenterBase<TesteDeCalibracaoSecaoViewModel, Void, Void> TesteDePesoSecao { get; }
        public PresenterBase<MotorConfiguracaoAvancadaPopUpViewModel, Void, Void> MotorConfiguracaoAvancadaPopUp { get; }

        /// <summary>
        /// Starts at 0 until something sets Produto; in this class it is only read by
        /// TaskBtnConfiguracaoAvancada, which passes it on.
        /// </summary>
        private int _produto;

        public int Produto
        {
            get => _produto;
            set
            {
                // Returning early on an equal value means writing the same number back raises no
                // PropertyChanged.
                if (_produto == value) return;
                _produto = value;
                OnPropertyChanged();
            }
        }

        #region configuração Estados dos botões

        /// <summary>
        /// Each EstadosDoBotao field backs a property that raises PropertyChanged; the handlers
        /// hold it at Pressionado while their navigation runs and return it to Normal once the push
        /// has completed.
        /// </summary>
        private EstadosDoBotao _configuracaoEstadoBtnTesteCalibracao;

        public EstadosDoBotao ConfiguracaoEstadoBtnTesteCalibracao
        {
            get => _configuracaoEstadoBtnTesteCalibracao;
            set
            {
                if (_configuracaoEstadoBtnTesteCalibracao == value) return;
                _configuracaoEstadoBtnTesteCalibracao = value;
                OnPropertyChanged();
            }
        }

        private EstadosDoBotao _configuracaoEstadoBtnTesteRpmMaximo;

        public EstadosDoBotao ConfiguracaoEstadoBtnTesteRpmMaximo
        {
            get => _configuracaoEstadoBtnTesteRpmMaximo;
            set
            {
                if (_configuracaoEstadoBtnTesteRpmMaximo == value) return;
                _configuracaoEstadoBtnTesteRpmMaximo = value;
                OnPropertyChanged();
            }
        }

        private EstadosDoBotao _configuracaoEstadoBtnAvaliarCalibracao;

        public EstadosDoBotao ConfiguracaoEstadoBtnAvaliarCalibracao
        {
            get => _configuracaoEstadoBtnAvaliarCalibracao;
            set
            {
                if (_configuracaoEstadoBtnAvaliarCalibracao == value) return;
                _configuracaoEstadoBtnAvaliarCalibracao = value;
                OnPropertyChanged();
            }
        }

        private EstadosDoBotao _configuracaoEstadoBtnTesteDePeso;

        public EstadosDoBotao ConfiguracaoEstadoBtnTesteDePeso
        {
            get => _configuracaoEstadoBtnTesteDePeso;
            set
            {
                if (_configuracaoEstadoBtnTesteDePeso == value) return;
                _configuracaoEstadoBtnTesteDePeso = value;
                OnPropertyChanged();
            }
        }
        
        private EstadosDoBotao _configuracaoEstadoBtnConfiguracaoAvancada;

        public EstadosDoBotao ConfiguracaoEstadoBtnConfiguracaoAvancada
        {
            get => _configuracaoEstadoBtnConfiguracaoAvancada;
            set
            {
                if (_configuracaoEstadoBtnConfiguracaoAvancada == value) return;
                _configuracaoEstadoBtnConfiguracaoAvancada = value;
                OnPropertyChanged();
            }
        }

        #endregion


        #region Interface

        /// <summary>
        /// Each property returns the same command instance every time, so a binding gets one stable
        /// ICommand per button.
        /// </summary>
        public ICommand BtnTesteCalibracao => comandoBtnTesteCalibracao;
        public ICommand BtnTesteRpmMaximo => comandoBtnTesteRpmMaximo;
        public ICommand BtnAvaliarCalibracao => comandoBtnAvaliarCalibracao;
        public ICommand BtnTesteDePesoSecao => comandoBtnTesteDePesoSecao;
        public ICommand BtnConfiguracaoAvancada => comandoBtnConfiguracaoAvancada;

        #endregion


        /// <summary>
        /// These two override base members, so code holding the ModeloApresentacao base type
        /// reaches these commands directly.
        /// </summary>
        public override ICommand BtnConfirmar => comandoBtnConfirmar;
        public override ICommand BtnVoltar => comandoBtnVoltar;

        #region Metodos

        /// <summary>
        /// Order matters: the state is set before any await so the pressed look shows at once, the
        /// pop finishes before the push starts, Normal is restored only after RunAsync returns, and
        /// Finish comes last. If PopAsync or RunAsync throws, the later lines are skipped and the
        /// state stays Pressionado.
        /// </summary>
        private async Task TaskBtnTesteCalibracao()
        {
            // Lógica coloca botão pressionado
            ConfiguracaoEstadoBtnTesteCalibracao = EstadosDoBotao.Pressionado;

            await NavigationController.PopAsync().WithSync();

            // Awaiting RunAsync keeps this method suspended for as long as that call runs, which
            // is why the reset to Normal waits until it returns.
            await NavigationController.RunAsync(TesteDeCalibracaoSecao, NavigationAction.Push).WithSync();
            // Define Estados dos Botões
            ConfiguracaoEstadoBtnTesteCalibracao = EstadosDoBotao.Normal;

            // Finish receives Void.Value because the base is ModeloApresentacao<Void, Void> and
            // this pop-up has no result to hand back.
            await Finish(Void.Value).WithSync();
        }

        /// <summary>
        /// Same sequence as TaskBtnTesteCalibracao, using the RPM-maximum presenter and its own
        /// button state.
        /// </summary>
        private async Task TaskBtnTesteRpmMaximo()
        {
            ConfiguracaoEstadoBtnTesteRpmMaximo = EstadosDoBotao.Pressionado;
            
            await NavigationController.PopAsync().WithSync();

            await NavigationController.RunAsync(TesteRpmMaximo, NavigationAction.Push).WithSync();

            ConfiguracaoEstadoBtnTesteRpmMaximo = EstadosDoBotao.Normal;

            await Finish(Void.Value).WithSync();
        }

        /// <summary>
        /// Same sequence again, pushing the calibration-evaluation presenter.
        /// </summary>
        private async Task TaskBtnAvaliarCalibracao()
        {
            ConfiguracaoEstadoBtnAvaliarCalibracao = EstadosDoBotao.Pressionado;
            
            await NavigationController.PopAsync().WithSync();

            await NavigationController.RunAsync(AvaliarCalibracaoSecao, NavigationAction.Push).WithSync();

            ConfiguracaoEstadoBtnAvaliarCalibracao = EstadosDoBotao.Normal;

            await Finish(Void.Value).WithSync();
        }

        /// <summary>
        /// Pushes TesteDePesoSecao, which is typed like TesteDeCalibracaoSecao but arrives as a
        /// separate constructor argument.
        /// </summary>
        private async Task TaskBtnTesteDePesoSecao()
        {
            ConfiguracaoEstadoBtnTesteDePeso = EstadosDoBotao.Pressionado;
            
            await NavigationController.PopAsync().WithSync();

            await NavigationController.RunAsync(TesteDePesoSecao, NavigationAction.Push).WithSync();

            ConfiguracaoEstadoBtnTesteDePeso = EstadosDoBotao.Normal;

            await Finish(Void.Value).WithSync();
        }
        
        /// <summary>
        /// Produto is copied before the state change and before any await, so the target model
        /// holds it before the push; e.g. Produto = 4 here makes
        /// MotorConfiguracaoAvancadaPopUp.ModeloApresentacao.Produto = 4. As an int it is a
        /// snapshot: later changes to this Produto do not reach that model.
        /// </summary>
        private async Task TaskBtnConfiguracaoAvancada()
        {
            MotorConfiguracaoAvancadaPopUp.ModeloApresentacao.Produto = Produto;
            ConfiguracaoEstadoBtnConfiguracaoAvancada = EstadosDoBotao.Pressionado;
            
            await NavigationController.PopAsync().WithSync();

            await NavigationController.RunAsync(MotorConfiguracaoAvancadaPopUp, NavigationAction.Push).WithSync();

            ConfiguracaoEstadoBtnConfiguracaoAvancada = EstadosDoBotao.Normal;

            await Finish(Void.Value).WithSync();
        }

        
        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }


        /// <summary>
        /// Back button: pops and finishes without pushing, and leaves every button state unchanged.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();
        }

        #endregion
    }
}
