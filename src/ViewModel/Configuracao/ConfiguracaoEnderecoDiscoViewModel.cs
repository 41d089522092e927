/*
 * Backs a disc address screen with the same two fixed address lists and preselection as
 * ConfiguracaoDeEnderecoViewModel, but without a product number. The constructor fills each
 * observable list with twelve consecutive integers and stores the first as the selection. The
 * selection properties then notify bindings only when the value changes. Both commands await a pop
 * of this view model, and the run hooks do nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class ConfiguracaoEnderecoDiscoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private int enderecoModuloSelecionado;
        private int enderecoSaidaSelecionado;

        public ConfiguracaoEnderecoDiscoViewModel(Bus bus, NavigationController navigationController,
            MessageDialog messageDialog) : base(bus, messageDialog, navigationController)
        {
            this.comandoBtnConfirmar = new SynchronizedCommand(this.TaskBtnConfirmar);
            this.comandoBtnVoltar = new SynchronizedCommand(this.TaskBtnVoltar);

            // The module list holds 2548791 through 2548802 because the upper bound is exclusive.
            // The selection field is assigned directly, so no change notification fires during
            // construction.
            this.ListaDeEnderecosModulo = new ObservableCollection<Int32>();
            for (Int32 i = 2548791; i < 2548803; i++)
            {
                this.ListaDeEnderecosModulo.Add(i);
            }
            this.enderecoModuloSelecionado = 2548791;

            // The output list holds twelve entries, 548 through 559, with 548 preselected the same
            // way.
            this.ListaDeEnderecosSaida = new ObservableCollection<Int32>();
            for (Int32 i = 548; i < 560; i++)
            {
                this.ListaDeEnderecosSaida.Add(i);
            }
            this.enderecoSaidaSelecionado = 548;
        }

        public ObservableCollection<Int32> ListaDeEnderecosModulo { get; }
        public ObservableCollection<Int32> ListaDeEnderecosSaida { get; }

        public ICommand BtnConfirmar => this.comandoBtnConfirmar;
        public ICommand BtnVoltar => this.comandoBtnVoltar;

        /// <summary>
        /// Any integer is accepted, including values not in ListaDeEnderecosModulo, and assigning
        /// the current value does nothing.
        /// </summary>
        public Int32 EnderecoModuloSelecionado
        {
            get => this.enderecoModuloSelecionado;
            set
            {
                if (this.enderecoModuloSelecionado == value) return;

                this.enderecoModuloSelecionado = value;
                this.OnPropertyChanged(nameof(EnderecoModuloSelecionado));
            }
        }

        public Int32 EnderecoSaidaSelecionado
        {
            get => this.enderecoSaidaSelecionado;
            set
            {
                if (this.enderecoSaidaSelecionado == value) return;

                this.enderecoSaidaSelecionado = value;
                this.OnPropertyChanged(nameof(EnderecoSaidaSelecionado));
            }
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
        /// Awaiting the pop makes the command finish only after navigation completes.
        /// </summary>
        private async Task TaskBtnConfirmar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }

        private async Task TaskBtnVoltar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }
    }
}
