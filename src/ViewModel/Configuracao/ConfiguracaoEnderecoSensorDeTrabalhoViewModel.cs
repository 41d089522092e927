/*
 * Backs a selection screen with two fixed lists of integer addresses, one for module and one for
 * output, each with a selected value that raises change notifications for binding. The confirm and
 * back commands both just pop this view model off the navigation controller, and neither run hook
 * does any work.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class ConfiguracaoEnderecoSensorDeTrabalhoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private int enderecoModuloSelecionado;
        private int enderecoSaidaSelecionado;

        public ConfiguracaoEnderecoSensorDeTrabalhoViewModel(
            Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog) : base(bus, messageDialog, navigationController)
        {
            // Each command is built once here and exposed read-only through BtnConfirmar or
            // BtnVoltar. Invoking it runs the matching task method.
            this.comandoBtnConfirmar = new SynchronizedCommand(() => this.TaskBtnConfirmar(), SynchronizationBehavior.PropagateDispatcher, true);
            this.comandoBtnVoltar = new SynchronizedCommand(() => this.TaskBtnVoltar(), SynchronizationBehavior.PropagateDispatcher, true);

            this.ListaDeEnderecosModulo = new ObservableCollection<int>();
            // The upper bound is exclusive, so the list holds twelve consecutive values, 2548791
            // through 2548802. The default selection below is its first item.
            for (int i = 2548791; i < 2548803; i++)
            {
                this.ListaDeEnderecosModulo.Add(i);
            }
            this.enderecoModuloSelecionado = 2548791;

            this.ListaDeEnderecosSaida = new ObservableCollection<int>();
            // Same pattern as the module list: twelve values, 548 through 559, with the first one
            // selected by default.
            for (int j = 548; j < 560; j++)
            {
                this.ListaDeEnderecosSaida.Add(j);
            }
            this.enderecoSaidaSelecionado = 548;
        }

        public ObservableCollection<int> ListaDeEnderecosModulo { get; }

        public ObservableCollection<int> ListaDeEnderecosSaida { get; }

        public int EnderecoModuloSelecionado
        {
            get => this.enderecoModuloSelecionado;
            set
            {
                // Assigning the current value again returns early, so no change notification is
                // raised for it.
                if (this.enderecoModuloSelecionado == value) return;
                this.enderecoModuloSelecionado = value;
                OnPropertyChanged(nameof(EnderecoModuloSelecionado));
            }
        }

        public int EnderecoSaidaSelecionado
        {
            get => this.enderecoSaidaSelecionado;
            set
            {
                if (this.enderecoSaidaSelecionado == value) return;
                this.enderecoSaidaSelecionado = value;
                OnPropertyChanged(nameof(EnderecoSaidaSelecionado));
            }
        }

        public ICommand BtnConfirmar => this.comandoBtnConfirmar;

        public ICommand BtnVoltar => this.comandoBtnVoltar;

        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing() { return Task.CompletedTask; }

        /// <summary>
        /// Confirm and back behave the same here: each only awaits PopAsync with this instance and
        /// passes the selections nowhere.
        /// </summary>
        private async Task TaskBtnConfirmar()
        {
            await this.NavigationController.PopAsync(this);
        }

        private async Task TaskBtnVoltar()
        {
            await this.NavigationController.PopAsync(this);
        }
    }
}
