/*
 * Configuration screen whose confirm and back commands both pop the page. It also holds a bound
 * numeric value and a command that opens a nested electronics address page. The nested presenter
 * is created by the injected factory on first access and then cached, so every press pushes the
 * same instance. EnderecoEletronicaPressionado reports Pressionado while that push is awaited and
 * returns to Normal afterwards.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.Estados;
using Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Informacao;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Maquina.Mensagens;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class ConfigurarControleDoDiscoDistribuicaoViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        private readonly SynchronizedCommand comandoBtnConfigurarEnderecoEletronicaDisco;
        private readonly Factory<PresenterBase<EnderecoDaEletronicaDiscoViewModel, Void, Void>> fabricaEnderecoDaEletronica;
        /// <summary>
        /// Cached nested presenter, null until EnderecoDaEletronica is first read.
        /// </summary>
        private PresenterBase<EnderecoDaEletronicaDiscoViewModel, Void, Void> enderecoDaEletronica;
        private EstadosDoBotao enderecoEletronicaPressionado;
        private float numConfigurarControleDisco;

        public ConfigurarControleDoDiscoDistribuicaoViewModel(
            Bus bus,
            NavigationController navigationController,
            MessageDialog messageDialog,
            Factory<PresenterBase<EnderecoDaEletronicaDiscoViewModel, Void, Void>> fabricaEnderecoDaEletronica) : base(bus, messageDialog, navigationController)
        {
            this.comandoBtnConfirmar = new SynchronizedCommand(() => this.TaskBtnConfirmar(), SynchronizationBehavior.PropagateDispatcher, true);
            this.comandoBtnVoltar = new SynchronizedCommand(() => this.TaskBtnVoltar(), SynchronizationBehavior.PropagateDispatcher, true);
            this.comandoBtnConfigurarEnderecoEletronicaDisco = new SynchronizedCommand(() => this.TaskBtnConfigurarEnderecoEletronicaDisco(), SynchronizationBehavior.PropagateDispatcher, true);
            this.fabricaEnderecoDaEletronica = fabricaEnderecoDaEletronica;
        }

        public PresenterBase<EnderecoDaEletronicaDiscoViewModel, Void, Void> EnderecoDaEletronica
        {
            get
            {
                // The presenter is created only on the first read. Later reads, including later
                // button presses, reuse that instance.
                if (this.enderecoDaEletronica is null)
                    this.enderecoDaEletronica = this.fabricaEnderecoDaEletronica.Create();
                return this.enderecoDaEletronica;
            }
        }

        public EstadosDoBotao EnderecoEletronicaPressionado
        {
            get => this.enderecoEletronicaPressionado;
            set
            {
                if (this.enderecoEletronicaPressionado == value) return;
                this.enderecoEletronicaPressionado = value;
                OnPropertyChanged(nameof(EnderecoEletronicaPressionado));
            }
        }

        public float NumConfigurarControleDisco
        {
            get => this.numConfigurarControleDisco;
            set
            {
                // Exact float comparison. Because NaN never equals itself, assigning NaN raises a
                // notification every time.
                if (this.numConfigurarControleDisco == value) return;
                this.numConfigurarControleDisco = value;
                OnPropertyChanged(nameof(NumConfigurarControleDisco));
            }
        }

        public ICommand BtnConfirmar => this.comandoBtnConfirmar;

        public ICommand BtnVoltar => this.comandoBtnVoltar;

        public ICommand BtnConfigurarEnderecoEletronicaDisco => this.comandoBtnConfigurarEnderecoEletronicaDisco;

        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing() { return Task.CompletedTask; }

        /// <summary>
        /// Confirm and back both only pop this page. NumConfigurarControleDisco is not read here.
        /// </summary>
        private async Task TaskBtnConfirmar()
        {
            await this.NavigationController.PopAsync(this);
        }

        private async Task TaskBtnVoltar()
        {
            await this.NavigationController.PopAsync(this);
        }

        private async Task TaskBtnConfigurarEnderecoEletronicaDisco()
        {
            // The pressed state covers the whole awaited push. It returns to Normal only after
            // PushAsync returns, and stays Pressionado if PushAsync throws.
            EnderecoEletronicaPressionado = EstadosDoBotao.Pressionado;

            await this.NavigationController.PushAsync(this.EnderecoDaEletronica);

            EnderecoEletronicaPressionado = EstadosDoBotao.Normal;
        }
    }
}
