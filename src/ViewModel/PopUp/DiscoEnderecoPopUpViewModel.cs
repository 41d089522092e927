/*
 * Drives a pop-up whose code matches CorteEnderecoPopUpViewModel. Its one route pops this pop-up,
 * runs the injected disc address configuration presenter and finishes with Void.Value. Back pops
 * and finishes, and confirm returns at once.
 */
using System.Threading.Tasks;
using System.Windows.Input;

using Solribex.Domain.Application.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.PopUp
{
    public class DiscoEnderecoPopUpViewModel :
        ModeloApresentacao<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnConfigurarEnderecoDisco;

        public DiscoEnderecoPopUpViewModel(Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            PresenterBase<ConfiguracaoEnderecoDiscoViewModel, Void, Void> configuracaoEnderecoDisco)
            : base(bus, messageDialog, navigationController)
        {
            comandoBtnConfirmar = new SynchronizedCommand(TaskBtnConfirmar);
            comandoBtnVoltar = new SynchronizedCommand(TaskBtnVoltar);
            comandoBtnConfigurarEnderecoDisco = new SynchronizedCommand(TaskBtnConfigurarEnderecoDisco);
            // Stored for TaskBtnConfigurarEnderecoDisco. It is handed to RunAsync unchanged, with
            // no values written into its model.
            ConfiguracaoEnderecoDisco = configuracaoEnderecoDisco;
        }

        public PresenterBase<ConfiguracaoEnderecoDiscoViewModel, Void, Void> ConfiguracaoEnderecoDisco { get; }

        public ICommand BtnConfigurarEnderecoDisco
        {
            get => comandoBtnConfigurarEnderecoDisco;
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
        /// The order of steps is pop, then run the configuration, then finish. If PopAsync or
        /// RunAsync throws, Finish is not awaited.
        /// </summary>
        private async Task TaskBtnConfigurarEnderecoDisco()
        {
            await NavigationController.PopAsync().WithSync();
            await NavigationController.RunAsync(ConfiguracaoEnderecoDisco).WithSync();
            await Finish(Void.Value).WithSync();
        }
        /// <summary>
        /// Completes immediately, so pressing confirm leaves navigation untouched.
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
    }
}
