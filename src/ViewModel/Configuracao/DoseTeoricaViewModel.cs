/*
 * Presentation model holding a float dose value, a variable-rate flag and a snapshot of the
 * controller type. The flag and snapshot are read from a shared ControladorDoFertilViewModel. Each
 * time a run starts, the flag is derived from the TaxaVariada bit and the snapshot is taken again.
 * The back command pops this screen and then finishes. The sections command pushes the injected
 * TamanhoDasSecoes presenter through the navigation controller and then finishes this model.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Enums;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.ControladorDoFertil;
using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components;
using Solribex.Presentation.View.UseCase;
using Solribex.Domain.Application;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class DoseTeoricaViewModel : ModeloApresentacao<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnTamanhoDasSecoes;
        /// <summary>
        /// Copy of the controller type taken when a run starts; it does not follow later changes to
        /// the shared model.
        /// </summary>
        private TipoControlador controladorOldTmpConfAtual;
        private float numDoseTeorica;
        private bool taxaVariadaBoleano;

        public DoseTeoricaViewModel(
            Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            PresenterBase<TamanhoDasSecoesViewModel<object, object>, object, object> tamanhoDasSecoes,
            ControladorDoFertilViewModel controladorDoFertilViewModel)
            : base(bus, messageDialog, navigationController)
        {
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar, SynchronizationBehavior.CombinedStart);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar, SynchronizationBehavior.CombinedStart);
            comandoBtnTamanhoDasSecoes = new SynchronizedCommand(TaskBtnTamanhoDasSecoes, SynchronizationBehavior.CombinedStart);
            TamanhoDasSecoes = tamanhoDasSecoes;
            ControladorDoFertilViewModel = controladorDoFertilViewModel;
            // First snapshot, taken at construction. OnRunStarting takes it again, so a change
            // made on the shared model between runs appears on the next run.
            ControladorOldTmpConfAtual = ControladorDoFertilViewModel.TipoControlador;
        }

        public ControladorDoFertilViewModel ControladorDoFertilViewModel { get; }

        public TipoControlador ControladorOldTmpConfAtual
        {
            get => controladorOldTmpConfAtual;
            set
            {
                if (controladorOldTmpConfAtual == value) return;
                controladorOldTmpConfAtual = value;
                OnPropertyChanged();
            }
        }

        public PresenterBase<TamanhoDasSecoesViewModel<object, object>, object, object> TamanhoDasSecoes { get; }

        public override ICommand BtnVoltar => comandoBtnVoltar;

        public ICommand BtnTamanhoDasSecoes => comandoBtnTamanhoDasSecoes;

        public override ICommand BtnConfirmar => comandoBtnConfirmar;

        public float NumDoseTeorica
        {
            get => numDoseTeorica;
            set
            {
                // Uses exact float equality, so 2.5 to 2.5 raises nothing while 2.5 to 2.50001
                // notifies. NaN never equals itself, so assigning NaN raises PropertyChanged every
                // time.
                if (numDoseTeorica == value) return;
                numDoseTeorica = value;
                OnPropertyChanged();
            }
        }

        public bool TaxaVariadaBoleano
        {
            get => taxaVariadaBoleano;
            set
            {
                if (taxaVariadaBoleano == value) return;
                taxaVariadaBoleano = value;
                OnPropertyChanged();
            }
        }

        protected override async Task OnRunStarting(Void input)
        {
            // HasFlag checks only the TaxaVariada bit. For example, ComDisco|TaxaVariada (10)
            // gives true and ComDisco alone (2) gives false.
            TaxaVariadaBoleano = ControladorDoFertilViewModel.TipoControlador.HasFlag(TipoControlador.TaxaVariada);
            ControladorOldTmpConfAtual = ControladorDoFertilViewModel.TipoControlador;
            // Both properties are set before the base start is awaited, so they already hold the
            // refreshed values when it runs.
            await base.OnRunStarting(input).WithSync();
        }

        private Task TaskBtnConfirmar()
        {
            return Task.CompletedTask;
        }

        private async Task TaskBtnVoltar()
        {
            // The pop is awaited before Finish, so this screen leaves the stack before its run
            // ends.
            await NavigationController.PopAsync().WithSync();
            await Finish(Void.Value).WithSync();
        }

        private async Task TaskBtnTamanhoDasSecoes()
        {
            // Push places the TamanhoDasSecoes presenter above this screen. Finish below is
            // reached only after the RunAsync task completes.
            await NavigationController
                .RunAsync(TamanhoDasSecoes, 0, NavigationAction.Push)
                .WithSync();
            await Finish(Void.Value).WithSync();
        }
    }
}
