/*
 * Backs a popup with one onward action. Its configure-address command pops the current navigation
 * entry, opens the injected address-configuration presenter as a modal, then finishes this
 * presenter with Void.Value. The back command does the same pop and finish without opening
 * anything, and the confirm command completes at once with no effect. The injected presenter is
 * kept in a get-only property and is the only screen this popup can lead to.
 */
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    public class SensorDeTrabalhoPopUpViewModel : ModeloApresentacao<Void, Void>
    {
        #region [ Atributos ]

        /// <summary>
        /// Each command wraps one of the private Task methods below; they are created once in the
        /// constructor and exposed through the ICommand properties.
        /// </summary>
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnConfigurarEnderecoSensorTrabalho;

        #endregion [ Atributos ]

        #region [ Construtor ]

        public SensorDeTrabalhoPopUpViewModel(
            Bus bus, 
            NavigationController navigationController, 
            MessageDialog messageDialog,
            PresenterBase<ConfiguracaoEnderecoSensorDeTrabalhoViewModel, Void, Void> configuracaoEnderecoSensorDeTrabalho) 
            : base(bus, messageDialog, navigationController)
        {

            #region [ Comando ]

            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            comandoBtnConfigurarEnderecoSensorTrabalho = new SynchronizedCommand(TaskBtnConfigurarEnderecoSensorTrabalho);

            #endregion [ Comando ]

            ConfiguracaoEnderecoSensorDeTrabalho = configuracaoEnderecoSensorDeTrabalho;
        }

        #endregion [ Construtor ]

        #region [ Propriedades ]
        public PresenterBase<ConfiguracaoEnderecoSensorDeTrabalhoViewModel, Void, Void> ConfiguracaoEnderecoSensorDeTrabalho { get; }

        public System.Windows.Input.ICommand BtnConfigurarEnderecoSensorTrabalho => comandoBtnConfigurarEnderecoSensorTrabalho;
        public override System.Windows.Input.ICommand BtnConfirmar => comandoBtnConfirmar;
        public override System.Windows.Input.ICommand BtnVoltar => comandoBtnVoltar;

        #endregion [ Propriedades ]

        #region [ Métodos ]

        private async Task TaskBtnConfigurarEnderecoSensorTrabalho()
        {
            // The pop comes first, so the modal is pushed only after the current navigation entry
            // is removed; Finish runs last, after RunAsync's task completes.
            await NavigationController.PopAsync().WithSync();

            await NavigationController.RunAsync(ConfiguracaoEnderecoSensorDeTrabalho, NavigationAction.PushModal).WithSync();

            await Finish(Void.Value).WithSync();
        }

        /// <summary>
        /// Confirming does no work here: there is no pop and no Finish.
        /// </summary>
        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }

        private async Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync().WithSync();

            await Finish(Void.Value).WithSync();
        }

        #endregion [ Métodos ]
    }
}
