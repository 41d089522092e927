/*
 * Backs an address selection screen. The constructor fills two observable lists with fixed ranges
 * of consecutive integers and preselects the first entry of each. The selected-value properties
 * notify bindings only when the value changes. A product number is kept alongside and starts at
 * zero. Both commands await a pop of this view model from the navigation controller, and the run
 * hooks do nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{

    public class ConfiguracaoDeEnderecoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;

        private int produto;
        private int enderecoModuloSelecionado;
        private int enderecoSaidaSelecionado;

        public ConfiguracaoDeEnderecoViewModel(Bus bus, NavigationController navigationController,
            MessageDialog messageDialog) : base(bus, messageDialog, navigationController)
        {
            this.comandoBtnConfirmar = new SynchronizedCommand(this.TaskBtnConfirmar);
            this.comandoBtnVoltar = new SynchronizedCommand(this.TaskBtnVoltar);

            // The loop bound is exclusive, so the module list gets twelve values, from 2548791 up
            // to 2548802. The selection is written to the field directly, bypassing the setter, so
            // no notification fires during construction.
            this.ListaDeEnderecosModulo = new ObservableCollection<Int32>();
            for (Int32 i = 2548791; i < 2548803; i++)
            {
                this.ListaDeEnderecosModulo.Add(i);
            }
            this.enderecoModuloSelecionado = 2548791;

            // Same pattern for outputs: twelve values, 548 through 559, with 548 preselected.
            this.ListaDeEnderecosSaida = new ObservableCollection<Int32>();
            for (Int32 i = 548; i < 560; i++)
            {
                this.ListaDeEnderecosSaida.Add(i);
            }
            this.enderecoSaidaSelecionado = 548;
        }
        
        public Int32 Produto
        {
            get => this.produto;
            set
            {
                if (this.produto == value) return;

                this.produto = value;
                this.OnPropertyChanged(nameof(Produto));
            }
        }

        /// <summary>
        /// Both lists are get-only and created once, so a binding always keeps the same collection
        /// object. The selection setters below accept any integer and do not check that it appears
        /// in these lists.
        /// </summary>
        public ObservableCollection<Int32> ListaDeEnderecosModulo { get; }
        public ObservableCollection<Int32> ListaDeEnderecosSaida { get; }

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

        public ICommand BtnConfirmar => this.comandoBtnConfirmar;
        public ICommand BtnVoltar => this.comandoBtnVoltar;

        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Awaiting the pop makes the command's task finish only once navigation has completed.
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
