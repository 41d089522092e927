/*
 * Backs a popup whose single action opens the tank-filling presenter. The fill command marks its
 * button Pressionado, pops the current navigation entry, pushes the injected EncherTanque
 * presenter as a modal, resets the button to Normal after that completes, and finishes this
 * presenter with Void.Value. The back command only pops and finishes, and confirm completes with
 * no effect.
 */
using System.Threading.Tasks;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;
using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    public class TanqueRootOperacaoPopUpViewModel : ModeloApresentacao<Void, Void>
    {
        #region [ Atributos ]
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnEncherTanque;

        /// <summary>
        /// Changed only by TaskBtnEncherTanque, which sets it to Pressionado before navigating and
        /// to Normal afterwards.
        /// </summary>
        private EstadosDoBotao operacaoBtnEstadoEncherTanque;
        #endregion [ Atributos ]

        #region [ Construtor ]

        public TanqueRootOperacaoPopUpViewModel(
            Bus bus, 
            NavigationController navigationController,
            MessageDialog messageDialog,
            PresenterBase<EncherTanqueViewModel, Void,Void> encherTanque) : base(bus, messageDialog, navigationController)
        {
            #region [ Comando ]

            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            comandoBtnEncherTanque = new SynchronizedCommand(TaskBtnEncherTanque);
            #endregion [ Comando ]

            EncherTanque = encherTanque;
        }
        #endregion [ Construtor ]

        #region [ Propriedades ]

        public PresenterBase<EncherTanqueViewModel, Void, Void> EncherTanque { get; }
        
        public EstadosDoBotao OperacaoBtnEstadoEncherTanque
        {
            get => operacaoBtnEstadoEncherTanque;
            set
            {
                // Skips OnPropertyChanged when the value is unchanged, so setting Normal twice
                // raises no second notification.
                if (operacaoBtnEstadoEncherTanque == value) return;

                operacaoBtnEstadoEncherTanque = value;

                OnPropertyChanged(nameof(OperacaoBtnEstadoEncherTanque));
            }
        }
        public override System.Windows.Input.ICommand BtnConfirmar => comandoBtnConfirmar;
        public override System.Windows.Input.ICommand BtnVoltar => comandoBtnVoltar;
        public System.Windows.Input.ICommand BtnEncherTanque => comandoBtnEncherTanque;

        #endregion [ Propriedades ]

        #region [ Métodos ]

        /// <summary>
        /// Order matters: the pop precedes the modal push, and the state returns to Normal only
        /// after RunAsync's task completes. If an awaited step throws, the state stays Pressionado
        /// and Finish is skipped.
        /// </summary>
        private async Task TaskBtnEncherTanque()
        {
            OperacaoBtnEstadoEncherTanque = EstadosDoBotao.Pressionado;
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(EncherTanque, NavigationAction.PushModal).WithSync();
            OperacaoBtnEstadoEncherTanque = EstadosDoBotao.Normal;
            await Finish(Void.Value).WithSync();
        }


        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The back path pops and then calls Finish, with no state change.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();
        }

        #endregion  [ Métodos ]
    }
}
