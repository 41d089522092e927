/*
 * Generic editor that receives a TInput, shows it converted to TOutPut as ValorBindado, and hands
 * back a TOutPut when popped. Conversions use Convert.ChangeType with the current culture, so both
 * types must be convertible from the values involved: for example, an int 3 becomes a double 3.0.
 * Confirm pops with the edited ValorBindado. Back pops with the original input converted to the
 * runtime type of the current ValorBindado, which undoes the edit.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using Solribex.Framework.Aplicacao.Messaging;
using Solribex.Presentation.View;
using Solribex.Presentation.View.UseCase;
using System.Globalization;

namespace Solribex.Aplicacao.Fertil.BasicFertil.Core.ViewModel.Configuracao
{
    public class DistanciaEntreGpsAplicacaoViewModel<TInput, TOutPut> : ModeloApresentacaoBase<TInput, TOutPut>
    {
        #region Campos
        private readonly SynchronizedCommand comandoBtnConfirmar;
        private readonly SynchronizedCommand comandoBtnVoltar;
        /// <summary>
        /// Kept as its own copy because both pops go through it to return a value to the caller.
        /// </summary>
        private readonly NavigationController navigationController;
        private TInput valorAntigo;
        #endregion Campos

        #region Construtor
        public DistanciaEntreGpsAplicacaoViewModel (
           Bus bus,
           NavigationController navigationController,
           MessageDialog messageDialog)
           : base(bus, messageDialog, navigationController)
        {
           this.comandoBtnConfirmar = new SynchronizedCommand(this.TaskBtnConfirmar);
           this.comandoBtnVoltar = new SynchronizedCommand(this.TaskBtnVoltar);
           this.navigationController = navigationController;
           // Seeds both values with zero converted to each type before any input arrives; if
           // Convert.ChangeType cannot produce a type from an int, the constructor throws.
           this.ValorBindado = (TOutPut)Convert.ChangeType(0, typeof(TOutPut), CultureInfo.CurrentCulture);
           this.valorAntigo = (TInput)Convert.ChangeType(0, typeof(TInput), CultureInfo.CurrentCulture);
        }
        #endregion Construtor

        #region Propriedades

        private TOutPut valorBindado;
        public TOutPut ValorBindado
        {
            get => this.valorBindado;

            set
            {
                if (object.Equals(this.valorBindado, value))
                    return;

                this.valorBindado = value;
                OnPropertyChanged();
            }
        }

        private double? numDistanciaGps;
        public double? NumDistanciaGps
        {
            get => this.numDistanciaGps;

            set
            {
                if (Nullable.Equals(this.NumDistanciaGps, value))
                    return;

                this.numDistanciaGps = value;
                OnPropertyChanged();
            }
        }
        #endregion Propriedades

        #region Comandos
        public ICommand BtnConfirmar { get => this.comandoBtnConfirmar; }
        public ICommand BtnVoltar { get => this.comandoBtnVoltar; }
        #endregion Comandos

        #region Metodos Herdados
        protected override Task OnRunStarting(TInput input)
        {
            // Converts the incoming value for display and keeps the unconverted input for the back
            // button.
            this.ValorBindado = (TOutPut)Convert.ChangeType(input, typeof(TOutPut), CultureInfo.CurrentCulture);
            this.valorAntigo = input;

            return Task.CompletedTask;
        }

        protected override Task OnRunFinishing()
        {
            return Task.CompletedTask;
        }
        #endregion Metodos Herdados

        #region Metodos
        private async Task TaskBtnConfirmar()
        {
            await this.navigationController.PopAsync(this, this.ValorBindado);
        }

        private async Task TaskBtnVoltar()
        {
            // Converts the saved input to ValorBindado's runtime type and ignores whatever was
            // typed: for example, an int input of 2 with a double binding returns 2.0.
            await this.navigationController.PopAsync(this, (TOutPut)Convert.ChangeType(this.valorAntigo, this.ValorBindado.GetType(), CultureInfo.CurrentCulture));
        }
        #endregion Metodos
    }
}
