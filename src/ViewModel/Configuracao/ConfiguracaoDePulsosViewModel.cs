/*
 * Backs a screen with a product number and a float pulse count for the motor sensor. Both are
 * exposed through properties that notify only on change, and both start at zero. The confirm and
 * back commands each await a pop of this view model, and the run hooks return completed tasks.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{

    public class ConfiguracaoDePulsosViewModel : ModeloApresentacaoBase<Void, Void>
    {
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;

        private int produto;
        private float numQuantidadePulsosSensorMotor;

        public ConfiguracaoDePulsosViewModel(Bus bus, NavigationController navigationController,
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
                if (this.produto == value) return;

                this.produto = value;
                this.OnPropertyChanged(nameof(Produto));
            }
        }

        /// <summary>
        /// The property name differs from its backing field (it inserts "Do"). The notification
        /// carries the property name, and that is the name bindings must use.
        /// </summary>
        public float NumQuantidadePulsosDoSensorMotor
        {
            get => this.numQuantidadePulsosSensorMotor;
            set
            {
                // The float equality guard means repeated NaN assignments still notify, since NaN
                // never equals itself.
                if (this.numQuantidadePulsosSensorMotor == value) return;

                this.numQuantidadePulsosSensorMotor = value;
                this.OnPropertyChanged(nameof(NumQuantidadePulsosDoSensorMotor));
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
