/*
 * Backs a settings screen with one integer product value and nine float tuning values. Each value
 * is bound through a property whose setter stores the new value and raises a change notification
 * only when it differs from the stored one. Both commands are built in the constructor over
 * private async handlers, and each handler awaits a pop of this view model from the navigation
 * controller. The lifecycle overrides only return completed tasks, so every value starts at its
 * default of zero and stays there until a binding or caller assigns it.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{

    public class ConfiguracaoDeControleViewModel : ModeloApresentacaoBase<Void, Void>
    {
        /// <summary>
        /// Commands are created once in the constructor and exposed through the ICommand
        /// properties, so bindings always receive the same instances.
        /// </summary>
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;

        /// <summary>
        /// None of these fields is assigned in the constructor or the run hooks, so each starts at
        /// zero.
        /// </summary>
        private int produto;
        private float numConstanteProporcional;
        private float numConstanteIntegrativoInvertido;
        private float numConstanteDerivativo;
        private float numMaximoIncremento;
        private float numParaNaoAtuarNoControle;
        private float numRpmMinimo;
        private float numAberturaDaValvulaNaPartida;
        private float numAberturaMaximaDaValvula;
        private float numAberturaMinimaDaValvula;

        public ConfiguracaoDeControleViewModel(Bus bus, NavigationController navigationController,
            MessageDialog messageDialog) : base(bus, messageDialog, navigationController)
        {
            this.comandoBtnConfirmar = new SynchronizedCommand(this.TaskBtnConfirmar);
            this.comandoBtnVoltar = new SynchronizedCommand(this.TaskBtnVoltar);
        }
        
        public int Produto
        {
            get => this.produto;
            set
            {
                // The equality guard skips the notification when the same value is assigned again,
                // so bindings are not refreshed needlessly.
                if (this.produto == value) return;

                this.produto = value;
                this.OnPropertyChanged(nameof(Produto));
            }
        }

        public float NumConstanteProporcional
        {
            get => this.numConstanteProporcional;
            set
            {
                // Float comparison uses ==, and NaN never equals itself, so assigning NaN twice in
                // a row still raises the notification both times.
                if (this.numConstanteProporcional == value) return;

                this.numConstanteProporcional = value;
                this.OnPropertyChanged(nameof(NumConstanteProporcional));
            }
        }

        public float NumConstanteIntegrativoInvertido
        {
            get => this.numConstanteIntegrativoInvertido;
            set
            {
                if (this.numConstanteIntegrativoInvertido == value) return;

                this.numConstanteIntegrativoInvertido = value;
                this.OnPropertyChanged(nameof(NumConstanteIntegrativoInvertido));
            }
        }

        public float NumConstanteDerivativo
        {
            get => this.numConstanteDerivativo;
            set
            {
                if (this.numConstanteDerivativo == value) return;

                this.numConstanteDerivativo = value;
                this.OnPropertyChanged(nameof(NumConstanteDerivativo));
            }
        }

        public float NumMaximoIncremento
        {
            get => this.numMaximoIncremento;
            set
            {
                if (this.numMaximoIncremento == value) return;

                this.numMaximoIncremento = value;
                this.OnPropertyChanged(nameof(NumMaximoIncremento));
            }
        }

        public float NumParaNaoAtuarNoControle
        {
            get => this.numParaNaoAtuarNoControle;
            set
            {
                if (this.numParaNaoAtuarNoControle == value) return;

                this.numParaNaoAtuarNoControle = value;
                this.OnPropertyChanged(nameof(NumParaNaoAtuarNoControle));
            }
        }

        public float NumRpmMinimo
        {
            get => this.numRpmMinimo;
            set
            {
                if (this.numRpmMinimo == value) return;

                this.numRpmMinimo = value;
                this.OnPropertyChanged(nameof(NumRpmMinimo));
            }
        }

        public float NumAberturaDaValvulaNaPartida
        {
            get => this.numAberturaDaValvulaNaPartida;
            set
            {
                if (this.numAberturaDaValvulaNaPartida == value) return;

                this.numAberturaDaValvulaNaPartida = value;
                this.OnPropertyChanged(nameof(NumAberturaDaValvulaNaPartida));
            }
        }

        public float NumAberturaMaximaDaValvula
        {
            get => this.numAberturaMaximaDaValvula;
            set
            {
                if (this.numAberturaMaximaDaValvula == value) return;

                this.numAberturaMaximaDaValvula = value;
                this.OnPropertyChanged(nameof(NumAberturaMaximaDaValvula));
            }
        }

        public float NumAberturaMinimaDaValvula
        {
            get => this.numAberturaMinimaDaValvula;
            set
            {
                if (this.numAberturaMinimaDaValvula == value) return;

                this.numAberturaMinimaDaValvula = value;
                this.OnPropertyChanged(nameof(NumAberturaMinimaDaValvula));
            }
        }

        public ICommand BtnConfirmar => this.comandoBtnConfirmar;
        public ICommand BtnVoltar => this.comandoBtnVoltar;

        /// <summary>
        /// Returns an already completed task, so starting the screen does no loading and the fields
        /// keep whatever values they already had.
        /// </summary>
        protected override Task OnRunStarting(Void input)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Likewise does no work when the screen finishes; nothing in this class stores the values
        /// on exit.
        /// </summary>
        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Awaiting the pop means the command's task completes only after the navigation call has
        /// finished.
        /// </summary>
        private async Task TaskBtnConfirmar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }

        /// <summary>
        /// Uses the same pop call as the confirm handler, so leaving by either button produces the
        /// same navigation.
        /// </summary>
        private async Task TaskBtnVoltar()
        {
            await this.NavigationController.PopAsync(this).WithSync();
        }
    }
}
